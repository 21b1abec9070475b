/*
 * Gives typed access to the localized user-interface strings stored in the Text resource of this
 * assembly. Each property looks up its own key through one ResourceManager that is created on
 * first use. Lookups use the Culture override when one is set and otherwise the thread's current
 * UI culture.
 */
using System.Text;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Text
    {
        /// <summary>
        /// Stays null until the ResourceManager getter first runs.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null means GetString falls back to the current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Text()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // If two threads race here, each builds its own manager and the later assignment
                // is kept.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must match the embedded resource name exactly. A mismatch
                    // raises MissingManifestResourceException on the first string lookup.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LorleTec.Obnevio.AccessControl.Scanner.Text", typeof(Text).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            // Setting Culture changes the language of every string property read afterwards.
            set { resourceCulture = value; }
        }

        internal static string Unpair
        {
            // GetString returns null if the key is missing from the culture and from all of its
            // fallbacks.
            get { return ResourceManager.GetString("Unpair", resourceCulture); }
        }

        internal static string AreYouSureQuit
        {
            get { return ResourceManager.GetString("AreYouSureQuit", resourceCulture); }
        }

        internal static string ScanOffline
        {
            get { return ResourceManager.GetString("ScanOffline", resourceCulture); }
        }

        internal static string Invalid
        {
            get { return ResourceManager.GetString("Invalid", resourceCulture); }
        }

        internal static string Valid
        {
            get { return ResourceManager.GetString("Valid", resourceCulture); }
        }

        internal static string AreYouSureUnpair
        {
            get { return ResourceManager.GetString("AreYouSureUnpair", resourceCulture); }
        }

        internal static string ProvideAdminPasswordMessage
        {
            get { return ResourceManager.GetString("ProvideAdminPasswordMessage", resourceCulture); }
        }

        internal static string ProvidePasswordMessage
        {
            get { return ResourceManager.GetString("ProvidePasswordMessage", resourceCulture); }
        }

        internal static string Quit
        {
            get { return ResourceManager.GetString("Quit", resourceCulture); }
        }

        internal static string InvalidPassword
        {
            get { return ResourceManager.GetString("InvalidPassword", resourceCulture); }
        }

        internal static string Update
        {
            // Like the other properties, this resolves its key on every read and caches nothing.
            get { return ResourceManager.GetString("Update", resourceCulture); }
        }

        internal static string Performances
        {
            get { return ResourceManager.GetString("Performances", resourceCulture); }
        }

        internal static string Failed
        {
            get { return ResourceManager.GetString("Failed", resourceCulture); }
        }

        internal static string Succeeded
        {
            get { return ResourceManager.GetString("Succeeded", resourceCulture); }
        }

        internal static string Connected
        {
            get { return ResourceManager.GetString("Connected", resourceCulture); }
        }

        internal static string Disconnected
        {
            // The key names must match the resource entries exactly, including case.
            get { return ResourceManager.GetString("Disconnected", resourceCulture); }
        }
    }
}
