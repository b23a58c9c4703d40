namespace SusiHotKey.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((object.ReferenceEquals(resourceMan, null) == true))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SusiHotKey.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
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

        internal static System.Drawing.Bitmap Advantech_logo
        {
            get
            {
                object obj = ResourceManager.GetObject("Advantech_logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_about_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_about_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_add_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_add_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_align_columns_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_align_columns_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_boot_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_boot_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_CPU_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_CPU_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_custom_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_custom_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_delete_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_delete_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_edit_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_edit_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_exit_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_exit_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_export_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_export_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_import_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_import_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_right_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_right_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_settings_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_settings_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_show_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_show_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_VGA_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_VGA_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap custom_common_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("custom_common_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap custom_system_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("custom_system_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap EmbCore
        {
            get
            {
                object obj = ResourceManager.GetObject("EmbCore", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon Icon
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
