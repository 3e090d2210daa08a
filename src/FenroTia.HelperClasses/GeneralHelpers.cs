/*
 * Reads application settings from the config file with typed conversions, falling back to a
 * default when configuration loading fails. It also turns enum values into display text through
 * their Description attribute, and a nested attribute fills that text from a resource lookup.
 */
using System;
using System.Reflection;
using System.Configuration;
using System.ComponentModel;
using FenroTia.Resources;

namespace FenroTia.HelperClasses
{
    public class GeneralHelpers
    {
        public static string ReadSetting(string key, string value = "")
        {
            try
            {
                // A missing key gives an empty string, not the supplied default; the default is
                // returned only when reading the configuration throws.
                return ConfigurationManager.AppSettings[key] ?? "";
            }
            catch (ConfigurationErrorsException)
            {
                return value;
            }
        }

        public static decimal ReadSettingDecimal(string key, decimal value = 0)
        {
            try
            {
                // A missing key yields null, which Convert.ToDecimal turns into 0 rather than the
                // supplied default.
                return Convert.ToDecimal(ConfigurationManager.AppSettings[key]);
            }
            catch (ConfigurationErrorsException)
            {
                return value;
            }
        }

        public static int ReadSettingInt(string key, int value = 0)
        {
            try
            {
                // As with decimals, a missing key converts to 0 here, not to the default.
                return Convert.ToInt32(ConfigurationManager.AppSettings[key]);
            }
            catch (ConfigurationErrorsException)
            {
                return value;
            }
        }

        public static string GetDescription(Enum value)
        {
            string description = "";
            if (value != null)
            {
                FieldInfo fi = value.GetType().GetField(value.ToString());
                DescriptionAttribute attribute = System.Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)) as DescriptionAttribute;
                // Falls back to the member name when no Description is present; a member Active
                // without the attribute yields "Active".
                description = (attribute == null) ? value.ToString() : attribute.Description;
            }

            return description;
        }

        public class LocalizedDescriptionAttribute : DescriptionAttribute
        {
            /// <summary>
            /// Looks up the resource text when the attribute is constructed and passes it to
            /// DescriptionAttribute as the description.
            /// </summary>
            public LocalizedDescriptionAttribute(string resourceId) : base(Resource.ResourceManager.GetString(resourceId))
            { }
        }
    }
}
