using System;
using System.ComponentModel;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebTab
{
	/// <summary>
	/// License attribute
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	internal sealed class UltraWebTabLicenseAttribute : UltraLicenseAttributeBase
	{
		/// <summary>
		/// The one product this component may be licensed with: the tab control, Web usage,
		/// version 4.3.
		/// </summary>
		private static UltraProductInfoBase[] products = new UltraProductInfoBase[]
		{
			new UltraProductInfo(
				"UltraWebTab",
				"Infragistics.WebUI.UltraWebTab",
				"0", // Build Key
				Guid.Empty, // Public Key
				true, // IsLicensed
				ProductType.WebFormsComponent, // UsageContext
				4, //Major
				3) // Minor
		};

		/// <summary>
		/// Constructor
		/// </summary>
		internal UltraWebTabLicenseAttribute(string componentName) : base(componentName)
		{
		}

		/// <summary>
		/// The products the component may be licensed with (the same shared array every time).
		/// </summary>
		public override UltraProductInfoBase [] LicensedWithProducts
		{
			get { return UltraWebTabLicenseAttribute.products; }
		}
	}
}
