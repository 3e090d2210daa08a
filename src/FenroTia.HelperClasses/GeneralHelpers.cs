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
                var appSettings = ConfigurationManager.AppSettings;
                string result = (appSettings[key] ?? "");
                return result;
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
                var appSettings = ConfigurationManager.AppSettings;
                decimal result = Convert.ToDecimal(appSettings[key]);
                return result;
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
                var appSettings = ConfigurationManager.AppSettings;
                int result = Convert.ToInt32(appSettings[key]);
                return result;
            }
            catch (ConfigurationErrorsException)
            {
                return value;
            }
        }

        public static string GetDescription(Enum value)
        {
            string value1 = "";
            if (value != null)
            {
                FieldInfo fi = value.GetType().GetField(value.ToString());
                DescriptionAttribute attribute = System.Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)) as DescriptionAttribute;
                value1 = (attribute == null) ? value.ToString() : attribute.Description;
            }

            return value1;
        }

        public class LocalizedDescriptionAttribute : DescriptionAttribute
        {
            public LocalizedDescriptionAttribute(string resourceId) : base(Resource.ResourceManager.GetString(resourceId))
            { }
        }
    }
}
