using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
namespace FenroTia.Resources
{
	public class GenericEnum<T>
	{
		public static string GetDescription(T input)
		{
			if (input == null)
			{
				return null;
			}
			GenericEnum<T>.CheckForEnum(input);
			string text = GenericEnum<T>.RetrieveDescription(input);
			if (text == null)
			{
				text = GenericEnum<T>.RetrieveLocalizedDescription(input);
				if (text == null)
				{
					text = "";
				}
			}
			return text;
		}
		private static void CheckForEnum(T input)
		{
			Type type = input.GetType();
			if (!type.IsEnum)
			{
				throw new ArgumentException("Invalid input type: the input type should be an enum", "input");
			}
		}
		private static string RetrieveDescription(T input)
		{
			Type type = input.GetType();
			MemberInfo[] member = type.GetMember(input.ToString());
			if (member != null && 0 < member.Length)
			{
				object[] customAttributes = member[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
				if (customAttributes != null && 0 < customAttributes.Length)
				{
					return ((DescriptionAttribute)customAttributes[0]).Description;
				}
			}
			return null;
		}
		public static string RetrieveLocalizedDescription(T input)
		{
			Type type = input.GetType();
			object[] customAttributes = type.GetCustomAttributes(typeof(LocalizedResourceAttribute), false);
			if (customAttributes != null && 0 < customAttributes.Length)
			{
				Type type2 = ((LocalizedResourceAttribute)customAttributes[0]).Type;
				string text = input.ToString();
				MemberInfo[] member = type.GetMember(input.ToString());
				if (member != null && 0 < member.Length)
				{
					object[] customAttributes2 = member[0].GetCustomAttributes(typeof(LocalizedDescriptionAttribute), false);
					if (customAttributes2 != null && 0 < customAttributes2.Length)
					{
						text = ((LocalizedDescriptionAttribute)customAttributes2[0]).Description;
					}
					else
					{
						text = type.Name + "_" + member[0].Name;
					}
				}
				ResourceManager resourceManager = new ResourceManager(type2);
				string @string = resourceManager.GetString(text);
				return @string;
			}
			return null;
		}
	}
}
