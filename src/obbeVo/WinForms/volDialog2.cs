using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace obbeVo.WinForms
{
    /// <summary>
    /// Lazily loads the resource set for the volDialog type's assembly. Culture stays null unless
    /// set, so lookups use the current UI culture.
    /// </summary>
    [DebuggerNonUserCode]
    internal class volDialog2
    {
        static ResourceManager resourceMan;

        static CultureInfo resourceCulture;

        internal volDialog2()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals((object)resourceMan, (object)null))
                {
                    // The first access creates and caches the manager. Without a lock, concurrent
                    // first calls may each build one.
                    ResourceManager resourceManager = new ResourceManager("MS3Config.volDialog", typeof(volDialog).Assembly);
                    resourceMan = resourceManager;
                }

                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
    }
}
