using System.Resources;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    /// <summary>
    /// Lazily creates one System.Resources.ResourceManager per resource set and reuses it on later
    /// calls.
    /// </summary>
    public class ResourceManager
    {
        static System.Resources.ResourceManager _buttons = null;
        public static System.Resources.ResourceManager Buttons
        {
            get
            {
                // The null check is not locked, so two threads may each build a manager; the last
                // one assigned wins, which is harmless since both read the same resources.
                if (_buttons == null)
                {
                    // The base name must match the embedded .resources name, including the
                    // namespace, or every lookup returns null.
                    System.Resources.ResourceManager buttons = new System.Resources.ResourceManager("LorleTec.Obnevio.AccessControl.Scanner.Buttons", typeof(Buttons).Assembly);
                    _buttons = buttons;
                }
                return _buttons;
            }
        }
        
        static System.Resources.ResourceManager _text = null;
        public static System.Resources.ResourceManager Text
        {
            get
            {
                if (_text == null)
                {
                    System.Resources.ResourceManager text = new System.Resources.ResourceManager("LorleTec.Obnevio.AccessControl.Scanner.Text", typeof(Text).Assembly);
                    _text = text;
                }
                return _text;
            }
        }

        static System.Resources.ResourceManager _validation = null;
        public static System.Resources.ResourceManager Validation
        {
            get
            {
                if (_validation == null)
                {
                    System.Resources.ResourceManager validation = new System.Resources.ResourceManager("LorleTec.Obnevio.AccessControl.Scanner.Validation", typeof(Validation).Assembly);
                    _validation = validation;
                }
                return _validation;
            }
        }

        static System.Resources.ResourceManager _images = null;
        public static System.Resources.ResourceManager Images
        {
            get
            {
                if (_images == null)
                {
                    System.Resources.ResourceManager images = new System.Resources.ResourceManager("LorleTec.Obnevio.AccessControl.Scanner.Images", typeof(Images).Assembly);
                    _images = images;
                }
                return _images;
            }
        }        

        static System.Resources.ResourceManager _audio = null;

    }
}
