using System.Globalization;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
namespace FenroTia.Resources
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
	internal class FenroTiaResource
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(FenroTiaResource.resourceMan, null))
				{
					ResourceManager resourceManager = new ResourceManager("FenroTia.Resources.FenroTiaResource", typeof(FenroTiaResource).Assembly);
					FenroTiaResource.resourceMan = resourceManager;
				}
				return FenroTiaResource.resourceMan;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return FenroTiaResource.resourceCulture;
			}
			set
			{
				FenroTiaResource.resourceCulture = value;
			}
		}
		internal FenroTiaResource()
		{
		}
	}
}
