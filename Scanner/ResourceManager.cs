/*
 * Lazily creates and caches one .NET ResourceManager per resource set, each bound to a base name
 * and to the assembly that holds the matching resource type. Each getter builds its manager on the
 * first read and returns the cached instance afterwards.
 */
using System.Resources;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
	public class ResourceManager
	{
		private static System.Resources.ResourceManager _buttons;
		private static System.Resources.ResourceManager _text;
		private static System.Resources.ResourceManager _validation;
		private static System.Resources.ResourceManager _images;
		private static System.Resources.ResourceManager _audio;

		#region Properties

		public static System.Resources.ResourceManager Buttons
		{
			get
			{
				if (_buttons == null)
				{
					// The base name must match the embedded resource's full name; a wrong name is
					// not caught here but only when a lookup is made through the returned manager.
					_buttons = new System.Resources.ResourceManager("LorleTec.Obnevio.AccessControl.Scanner.Buttons", typeof(Buttons).Assembly);
				}

				return _buttons;
			}
		}

		public static System.Resources.ResourceManager Text
		{
			get
			{
				if (_text == null)
				{
					_text = new System.Resources.ResourceManager("LorleTec.Obnevio.AccessControl.Scanner.Text", typeof(Text).Assembly);
				}

				return _text;
			}
		}

		public static System.Resources.ResourceManager Validation
		{
			get
			{
				if (_validation == null)
				{
					_validation = new System.Resources.ResourceManager("LorleTec.Obnevio.AccessControl.Scanner.Validation", typeof(Validation).Assembly);
				}

				return _validation;
			}
		}

		public static System.Resources.ResourceManager Images
		{
			get
			{
				if (_images == null)
				{
					_images = new System.Resources.ResourceManager("LorleTec.Obnevio.AccessControl.Scanner.Images", typeof(Images).Assembly);
				}

				return _images;
			}
		}

		#endregion
	}
}
