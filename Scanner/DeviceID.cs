/*
 * Derives identifiers for the handheld from Windows CE platform calls in coredll.dll.
 * GetDeviceIDHash asks GetDeviceUniqueID for a 20-byte ID salted with the caller's ticket system
 * name and prints it as dashed hex, falling back to a random Guid string. GetDeviceID reads the
 * raw device ID through KernelIoControl, puts ScannerManager.SystemUid in front of it, and hashes
 * that text with MD5 into a Guid, falling back to Guid.Empty. Failures in both methods are
 * reported through Error.HandleError rather than thrown to the caller.
 */
using System;
using System.Text;

using System.Runtime.InteropServices;
using System.Security.Cryptography;
using LorleTec.Obnevio.AccessControl.Scanner.Data;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
	/// <summary>  
	/// Returns windows mobile device's unique device ID.  
	/// </summary> 
	public static class DeviceID
	{
		#region External Function Declarations

		/// <summary>
		/// The bytes passed as appdata take part in the returned ID, so the same device gives
		/// different IDs for different application data.
		/// </summary>
		[DllImport("coredll.dll")]
		private static extern int GetDeviceUniqueID([In, Out] byte[] appdata, int cbApplictionData, int dwDeviceIDVersion, [In, Out] byte[] deviceIDOuput, out uint pcbDeviceIDOutput);

		[DllImport("coredll.dll")]
		private static extern bool KernelIoControl(int IoControlCode, IntPtr InputBuffer, int InputBufferSize, byte[] OutputBuffer, int OutputBufferSize, ref int BytesReturned);

		#endregion

		#region Private Constants

		private static int FILE_DEVICE_HAL = 0x00000101;
		private static int FILE_ANY_ACCESS = 0x00000000;
		private static int METHOD_BUFFERED = 0x00000000;

		/// <summary>
		/// Built like the CTL_CODE macro: device type shifted to bit 16, access to bit 14, function
		/// number 21 to bit 2, and transfer method in the lowest bits.
		/// </summary>
		private static int IOCTL_HAL_GET_DEVICEID = ((FILE_DEVICE_HAL) << 16) | ((FILE_ANY_ACCESS) << 14) | ((21) << 2) | (METHOD_BUFFERED);

		#endregion

		#region Public Methods

		/// <summary>  
		/// Gets a string version of the unique device ID that is based upon the actual device's unique ID.  
		/// </summary>  
		public static string GetDeviceIDHash(string ticketSystemName)
		{
			try
			{
				string applicationData = ticketSystemName;
				// Each char is cast to a byte, which keeps only its low 8 bits, so characters
				// above U+00FF lose their high byte; a null name throws here and ends in the
				// catch.
				byte[] applicationDataBytes = new byte[applicationData.Length];

                for (int i = 0; i < applicationData.Length; i++)
				{
					applicationDataBytes[i] = (byte)applicationData[i];
				}

				int applicationDataSize = applicationDataBytes.Length;
				int deviceIdVersion = 1;

				byte[] bDeviceIDOutput = new byte[20];
				// This starting value is not passed in, because the out parameter overwrites it.
				uint dwDeviceIDOutputSize = (uint)bDeviceIDOutput.Length;

				// A failed call throws here and ends in the catch below, not in an all-zero ID.
				Marshal.ThrowExceptionForHR(GetDeviceUniqueID(applicationDataBytes, applicationDataSize, deviceIdVersion, bDeviceIDOutput, out dwDeviceIDOutputSize));

				string deviceid = "";
                // A dash goes before bytes 4, 6, 8 and 10, so the 20 bytes become 40 lowercase hex
                // digits grouped 8-4-4-4-24.
                for (int i = 0; i < bDeviceIDOutput.Length; i++)
				{
					if (i == 4 || i == 6 || i == 8 || i == 10) deviceid += string.Format("-{0}", bDeviceIDOutput[i].ToString("x2"));
					else deviceid += string.Format("{0}", bDeviceIDOutput[i].ToString("x2"));
				}

				return deviceid;
			}
			catch (Exception ex)
			{
				Error.HandleError("DeviceID GetDeviceIDHash", ex);
				// The fallback is a fresh random Guid, so after a failure each call returns a
				// different string.
				return Guid.NewGuid().ToString();
			}
		}

		public static Guid GetDeviceID()
		{

            try
            {
				const int BufSize = 256;

				byte[] outbuff = new byte[BufSize];
				int outsize = outbuff.Length, bytesReturned = 0;
				bool result = KernelIoControl(IOCTL_HAL_GET_DEVICEID, IntPtr.Zero, 0, outbuff, outsize, ref bytesReturned);
				// A failed IOCTL returns Guid.Empty at once, without logging.
				if (!result) { return Guid.Empty; }

				int presetIdOffset = 0, platformIdOffset = 0, platformIdBytes = 0;

				// The returned structure holds the preset ID offset at byte 4 and the platform ID
				// offset and length at bytes 12 and 16, each read as an Int32.
				presetIdOffset = System.BitConverter.ToInt32(outbuff, 4);
				platformIdOffset = System.BitConverter.ToInt32(outbuff, 12);
				platformIdBytes = System.BitConverter.ToInt32(outbuff, 16);

				StringBuilder deviceID = new StringBuilder();

				// The 10 bytes at presetIdOffset are printed in Guid-like groups of 8-4-4-4 hex
				// digits.
				deviceID.Append(string.Format("{0:X8}-{1:X4}-{2:X4}-{3:X4}-",
					System.BitConverter.ToInt32(outbuff, presetIdOffset),
					System.BitConverter.ToInt16(outbuff, presetIdOffset + 4),
					System.BitConverter.ToInt16(outbuff, presetIdOffset + 6),
					System.BitConverter.ToInt16(outbuff, presetIdOffset + 8)));

				// Each platform ID byte adds two uppercase hex digits; an offset or length that
				// reaches past the 256-byte buffer throws and ends in Guid.Empty.
				for (int i = platformIdOffset; i < (platformIdOffset + platformIdBytes); i++)
				{
					deviceID.Append(string.Format("{0:X2}", outbuff[i]));
				}

				//add the system uid to the device id
				deviceID.Insert(0, ScannerManager.SystemUid.ToString());

				string deviceIdText = deviceID.ToString();

				//convert string to byte array
				System.Text.Encoding encoding = new System.Text.ASCIIEncoding();
				byte[] bytes = encoding.GetBytes(deviceIdText);

				MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
				byte[] hash = md5.ComputeHash(bytes);
				md5.Clear();

				StringBuilder hashHex = new StringBuilder();
				for (int j = 0; j < hash.Length; j++)
					hashHex.Append(hash[j].ToString("x2"));

				// MD5 yields 16 bytes, so 32 hex digits, which the Guid constructor accepts as an
				// undashed string.
				return new Guid(hashHex.ToString());
			}
			catch (Exception ex)
			{
				Error.HandleError("DeviceID GetDeviceID", ex);
				return Guid.Empty;
			}
		}
        #endregion
    }
}
