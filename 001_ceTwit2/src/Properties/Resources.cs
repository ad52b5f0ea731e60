/*
 * Gives lazy, shared access to the assembly's embedded resource table
 * ceTwit2.Properties.Resources, with a settable culture kept alongside it in a static field.
 */
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace ceTwit2.Properties
{
    internal class Resources
    {
        private static ResourceManager _resMgr;
        private static CultureInfo _resCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                // The manager is built on the first read and cached in the static field, so later
                // reads return the same instance.
                if (object.ReferenceEquals(Resources._resMgr, null))
                {
                    ResourceManager manager = new ResourceManager("ceTwit2.Properties.Resources", typeof(Resources).Assembly);
                    Resources._resMgr = manager;
                }
                return Resources._resMgr;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                // Starts null until a caller sets it; this class only stores the value.
                return Resources._resCulture;
            }
            set
            {
                Resources._resCulture = value;
            }
        }
    }
}
