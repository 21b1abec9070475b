/*
 * Checks Tornerel barcodes, either online against an HTTP endpoint built from the configured
 * tornerelApiUrl or offline against locally stored scans. ValidateBarcode returns a
 * TornerelValidateResult whose isScanValidatedByTornerel flag records that a parsable answer came
 * back from the endpoint. ExportOfflineScans relies on that flag: it revalidates stored offline
 * Tornerel scans and deletes each one the endpoint answered. The static exportingToTornerel flag
 * keeps a second export from starting while one is running.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;

using LorleTec.Obnevio.AccessControl.Scanner.Data;
using Newtonsoft.Json;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    public class Tornerel
    {
        /// <summary>
        /// True only when the UsesTornerel setting is exactly "1".
        /// </summary>
        public static bool usesTornerel = MobileConfiguration.Settings["UsesTornerel"] == "1";
        public static bool exportingToTornerel = false;

        /// <summary>
        /// Used as a format string in which {0} is replaced by the raw barcode text.
        /// </summary>
        private static string tornerelApiUrl = MobileConfiguration.Settings["tornerelApiUrl"];

        public static TornerelValidateResult ValidateBarcode(bool online, string barcode)
        {
            TornerelValidateResult result = new TornerelValidateResult();

            bool isTornerelResponseValid = false;
            bool isValidScan = false;
            // The generic error text remains the message unless a later branch replaces it.
            string message = ResourceManager.Validation.GetString("TornerelGenericError");

            try
            {
                // An empty barcode throws so that the catch returns an invalid result with the
                // exception's message; a null barcode fails at this line in the same way.
                if (barcode.Length == 0)
                {
                    throw new FormatException();

                }

                if (online)
                {
                    //call the validation service and see if the barcode is valid, if not get error message
                    string strResult;

                    // A synchronous GET; failures that GetResponse raises, such as timeouts or
                    // error statuses, go to the catch.
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(String.Format(tornerelApiUrl, barcode));
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        strResult = reader.ReadToEnd();
                        reader.Close();
                    }

                    //only want to allow successful HTTP transactions now (200) to continue
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // An empty 200 body leaves isTornerelResponseValid false, so an export
                        // keeps the offline scan.
                        if (strResult != string.Empty)
                        {
                            // The body must be a JSON array, and only its first element is read;
                            // an empty array throws and ends in the catch.
                            var jsonResult = JsonConvert.DeserializeObject<List<TornerelValidationResponse>>(strResult);
                            TornerelValidationResponse tornerelValidationResponse = jsonResult[0];

                            if (tornerelValidationResponse.Processed == 1) //its valid if Processed is 1
                            {
                                isValidScan = true;
                                message = "";
                            }
                            else //its not valid
                            {
                                message = tornerelValidationResponse.ProcessedDescription;
                            }

                            // Set for rejected as well as accepted tickets, because it records
                            // that Tornerel answered, not that the ticket passed.
                            isTornerelResponseValid = true;
                            tornerelValidationResponse = null;
                            jsonResult = null;
                        }
                        else
                        {
                            message = ResourceManager.Validation.GetString("TornerelConnectionLost");
                        }
                    }
                    else
                    {
                        // Any other status that reaches here puts the raw response body into the
                        // message.
                        message = strResult;
                    }
                    response.Close();
                    response = null;

                    
                }
                else
                {
                    //check if the scanner is allowed to save scans offline
                    //if not offline scans are allowed, display error
                    if (ScannerManager.AllowOfflineScans)
                    {
                        // Offline, a barcode that already has a successful stored scan is rejected
                        // as already scanned; otherwise it is accepted for later export.
                        Data.Scan previousSuccessfulScan = ScanBase.GetByBarcodeSuccessful(barcode, true);

                        if (previousSuccessfulScan != null)
                        {
                            isValidScan = false;
                            message = ResourceManager.Validation.GetString("TornerelTicketAlreadyScanned");

                            previousSuccessfulScan = null;
                        }
                        else
                        {
                            //we are not doing a network scan so just save the ticket as a offline scan for later use.
                            isValidScan = true;
                            message = ResourceManager.Validation.GetString("OfflineTornerelScan");
                        }
                    }
                    else
                    { 
                        message = ResourceManager.Validation.GetString("OfflineScanNotAllowed");
                    }

                    // A scan row is stored on every offline call, including rejected ones and
                    // calls where offline scans are not allowed, with Successful set to the
                    // outcome.
                    Data.Scan scan = new Data.Scan();
                    scan.Barcode = barcode;
                    scan.Successful = isValidScan;
                    scan.Message = message;
                    scan.UtcTime = DateTime.UtcNow;

                    scan.BarcodeTypeId = (int)Barcode.BarcodeType.Tornerel;

                    ScanBase.Insert(scan);
                }
            }
            catch (Exception ex)
            {
                Error.HandleError("Tornerel ValidateBarcode", ex);
                message = ex.Message;
                isValidScan = false;
            }
            finally
            {
                // Built in finally, so the result carries whatever message and flags were set,
                // whether or not an exception occurred.
                result = new TornerelValidateResult { Message = message, isValidScan = isValidScan, isScanValidatedByTornerel = isTornerelResponseValid };
            }

            return result;
        }

        public class TornerelValidateResult : ScannerService.ValidateResult
        {
            public bool isValidScan;
            public bool isScanValidatedByTornerel;
        }

        public static string ExportOfflineScans(int scanLimit)
        {
            string result = ResourceManager.Validation.GetString("TornerelGenericExportError");
            TornerelValidateResult tornerelValidationResult = new TornerelValidateResult();

                // If an export is already running, the generic export error text is returned at
                // once.
                if (!exportingToTornerel)
                {
                    int scansProcessed = 0;

                    try
                    {
                        exportingToTornerel = true;
                        // At most scanLimit offline Tornerel scans are fetched.
                        Scans scans = Scans.GetTornerelOfflineScans(scanLimit);

                        scans.ForEach(s =>
                        {
                            // When ScannerManager.Online is false, ValidateBarcode takes its
                            // offline branch, which never sets isScanValidatedByTornerel, so no
                            // scan is deleted in that pass.
                            tornerelValidationResult = ValidateBarcode(ScannerManager.Online, s.Barcode);

                            if(tornerelValidationResult.isScanValidatedByTornerel)
                            {
                                // Scans that Tornerel answered are deleted whether it accepted or
                                // rejected them, and the others stay for the next export; for
                                // example, 5 fetched scans with 3 answers leave 2 and return "3
                                // scans exported.".
                                ScanBase.DeleteByScanId(s.ScanId);
                                scansProcessed++;
                            }
                        
                        });

                        scans = null;

                        exportingToTornerel = false;
                        result = scansProcessed.ToString() + " scans exported.";
                    }
                    catch (Exception ex)
                    {
                        Error.HandleError("Tornerel ExportOfflineScans", ex);
                        // On an exception the generic export error text is returned, and finally
                        // still clears the flag.
                        return result;
                    }
                    finally
                    {
                        exportingToTornerel = false;
                    }
 
                    return result;
                }
                else
                {
                    return result;
                }
        }
	}
}
