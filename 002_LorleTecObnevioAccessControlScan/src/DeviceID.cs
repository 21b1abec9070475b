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
		/// This is the CTL_CODE layout. (0x101 &lt;&lt; 16) | (21 &lt;&lt; 2) = 0x01010000 | 0x54 =
		/// 0x01010054.
		/// </summary>
		private static int IOCTL_HAL_GET_DEVICEID = ((FILE_DEVICE_HAL) << 16) | ((FILE_ANY_ACCESS) << 14) | ((21) << 2) | (METHOD_BUFFERED);

		#endregion

		#region Public Methods

		/// <summary>  
		/// Gets a string version of the unique device ID that is based upon the actual device's unique ID.  
		/// </summary>  
		public static string GetDeviceIDHash(string TicketSystemName)
		{
			try
			{
				// The name is mixed into the device ID, so the same device gives a different ID
				// for each ticket system name.
				string applicationData = TicketSystemName;
				byte[] applicationDataBytes = new byte[applicationData.Length];

                int appData;
                for (appData = 0; appData < applicationData.Length; appData++)
				{
					// Only the low byte of each char is kept, so names that differ only above 0xFF
					// give the same bytes.
					applicationDataBytes[appData] = (byte)applicationData[appData];
				}

				int applicationDatSize = applicationDataBytes.Length;
				int deviceIdVersion = 1;

				byte[] bDeviceIDOutput = new byte[20];
				uint dwDeviceIDOutputSize = (uint)bDeviceIDOutput.Length;

				// A failed call throws here and ends in the catch below, not in an all-zero ID.
				Marshal.ThrowExceptionForHR(GetDeviceUniqueID(applicationDataBytes, applicationDatSize, deviceIdVersion, bDeviceIDOutput, out dwDeviceIDOutputSize));

				string deviceid = "";
                int hashedTN;
                for (hashedTN = 0; hashedTN < bDeviceIDOutput.Length; hashedTN++)
				{
					// A dash goes before bytes 4, 6, 8 and 10, which gives groups of 8-4-4-4-20
					// hex digits. The last group is longer than a Guid's, so this string does not
					// parse as a Guid.
					if (hashedTN == 4 || hashedTN == 6 || hashedTN == 8 || hashedTN == 10) deviceid += string.Format("-{0}", bDeviceIDOutput[hashedTN].ToString("x2"));
					else deviceid += string.Format("{0}", bDeviceIDOutput[hashedTN].ToString("x2"));
				}

				return deviceid;
			}
			catch (Exception ex)
			{
				// A new random value is returned on failure, so in that case the ID is not stable
				// between calls.
				Error.HandleError("DeviceID GetDeviceIDHash", ex);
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
				// Returns Guid.Empty when the IOCTL fails or anything below throws.
				if (!result) { return Guid.Empty; }

				int device_id_type = 0, PresetIDOffset = 0, platform_id_offset = 0;

				// These three Int32 fields sit at fixed offsets 4, 12 and 16 of the returned
				// buffer. The values read there are themselves offsets into the same buffer.
				device_id_type = System.BitConverter.ToInt32(outbuff, 4);
				PresetIDOffset = System.BitConverter.ToInt32(outbuff, 12);
				platform_id_offset = System.BitConverter.ToInt32(outbuff, 16);

				StringBuilder deviceID = new StringBuilder();

				// The 10 bytes at device_id_type are printed in Guid-like groups of 8-4-4-4 hex
				// digits.
				deviceID.Append(string.Format("{0:X8}-{1:X4}-{2:X4}-{3:X4}-",
					System.BitConverter.ToInt32(outbuff, device_id_type),
					System.BitConverter.ToInt16(outbuff, device_id_type + 4),
					System.BitConverter.ToInt16(outbuff, device_id_type + 6),
					System.BitConverter.ToInt16(outbuff, device_id_type + 8)));

				int i;
				for (i = PresetIDOffset; i < (PresetIDOffset + platform_id_offset); i++)
				{
					deviceID.Append(string.Format("{0:X2}", outbuff[i]));
				}

				//add the system uid to the device id
				deviceID.Insert(0, ScannerManager.SystemUid.ToString());

				// The result depends on ScannerManager.SystemUid, so the same device gives a
				// different ID under another system.
				string deviceIDHash = deviceID.ToString();

				//convert string to byte array
				System.Text.Encoding encoding = new System.Text.ASCIIEncoding();
				byte[] bytes = encoding.GetBytes(deviceIDHash);

				MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
				// The MD5 digest is 16 bytes, which makes 32 hex digits. Guid(string) accepts that
				// form without dashes.
				byte[] data = md5.ComputeHash(bytes);
				md5.Clear();

				StringBuilder newString = new StringBuilder();
				for (int j = 0; j < data.Length; j++)
					newString.Append(data[j].ToString("x2"));

				return new Guid(newString.ToString());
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
