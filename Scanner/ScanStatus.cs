/*
 * Turns a ScanValidationStatus into the image, localized text, sound file path and text color used
 * to present a scan result. The constructor that takes a status picks all four values in one
 * switch, reading the image and text from ResourceManager by key. Each sound path is built from
 * the folder of the running assembly. The properties are plain getters and setters, so a caller
 * can change any value after construction.
 */
using System.Windows.Forms;
using System.IO;
using Symbol.Barcode;
using Symbol.StandardForms;
using Microsoft.WindowsMobile.Status;

using LorleTec.Obnevio.AccessControl.Scanner.Data;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    internal class ScanStatus
    {
        private System.Drawing.Image _image;
        public System.Drawing.Image Image
        {
            get { return _image; }
            set { _image = value; }
        }

        private string _description = "";
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private string _audioFileLocation = "";
        /// <summary>
        /// Field initializers run before the constructor body, so the switch can rely on this path.
        /// CodeBase is a URI, so LocalPath turns it into a file path, and the directory part gets a
        /// trailing backslash so a bare file name such as "Valid.wav" can be appended directly.
        /// </summary>
        private string _audioPath = System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + "\\";
        public string AudioFileLocation
        {
            get { return _audioFileLocation; }
            set { _audioFileLocation = value; }
        }

        private System.Drawing.Color _fontColor = System.Drawing.Color.Black;
        public System.Drawing.Color FontColor
        {
            get { return _fontColor; }
            set { _fontColor = value; }
        }

        /// <summary>
        /// Leaves the defaults: Image null, Description and AudioFileLocation empty, and FontColor
        /// black, with no sound path set.
        /// </summary>
        public ScanStatus() { }

        public ScanStatus(ScanValidationStatus status)
        {
            // Only Valid plays Valid.wav; every other branch uses Invalid.wav. The three-argument
            // FromArgb gives a fully opaque color.
            switch (status)
            {
                // Unknown uses the same image, text key, sound and color as Error and the default
                // branch.
                case ScanValidationStatus.Unknown:
                    _image = (System.Drawing.Image)ResourceManager.Images.GetObject("error");
                    _description = ResourceManager.Text.GetString("ErrorStatus");
                    _audioFileLocation = _audioPath + "Invalid.wav";
                    _fontColor = System.Drawing.Color.FromArgb(248, 152, 29);
                    break;
                case ScanValidationStatus.Valid:
                    _image = (System.Drawing.Image)ResourceManager.Images.GetObject("valid_ticket");
                    _description = ResourceManager.Text.GetString("Valid");
                    _audioFileLocation = _audioPath + "Valid.wav";
                    _fontColor = System.Drawing.Color.FromArgb(72, 183, 68);
                    break;
                case ScanValidationStatus.Invalid:
                    _image = (System.Drawing.Image)ResourceManager.Images.GetObject("invalid_ticket");
                    _description = ResourceManager.Text.GetString("Invalid");
                    _audioFileLocation = _audioPath + "Invalid.wav";
                    _fontColor = System.Drawing.Color.FromArgb(206, 32, 41);
                    break;
                case ScanValidationStatus.Reentry:
                    _image = (System.Drawing.Image)ResourceManager.Images.GetObject("re_entry");
                    _description = ResourceManager.Text.GetString("ReentryStatus");
                    _audioFileLocation = _audioPath + "Invalid.wav";
                    _fontColor = System.Drawing.Color.FromArgb(71, 103, 176);
                    break;
                case ScanValidationStatus.Error:
                    _image = (System.Drawing.Image)ResourceManager.Images.GetObject("error");
                    _description = ResourceManager.Text.GetString("ErrorStatus");
                    _audioFileLocation = _audioPath + "Invalid.wav";
                    _fontColor = System.Drawing.Color.FromArgb(248, 152, 29);
                    break;
                // Catches enum values not listed above, including numbers cast to the enum, and
                // treats them like Error.
                default:
                    _image = (System.Drawing.Image)ResourceManager.Images.GetObject("error");
                    _description = ResourceManager.Text.GetString("ErrorStatus");
                    _audioFileLocation = _audioPath + "Invalid.wav";
                    _fontColor = System.Drawing.Color.FromArgb(248, 152, 29);
                    break;
            }
        }
    }
}
