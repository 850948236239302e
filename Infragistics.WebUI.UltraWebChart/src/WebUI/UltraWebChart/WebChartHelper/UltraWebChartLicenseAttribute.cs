/*
 * Declares the license attribute for the web chart, which reports through LicensedWithProducts a
 * fixed list of products it is licensed with, while the base class receives the component name.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.Security;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebChart.WebChartHelper
{
    /// <summary>
    /// License attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
	internal sealed class UltraWebChartLicenseAttribute : UltraLicenseAttributeBase
	{
        /// <summary>
        /// Static, so every instance of the attribute shares this one-element array, built once
        /// when the type is initialized.
        /// </summary>
        private static UltraProductInfoBase[] products = new UltraProductInfoBase[]
	    {
			// Advantage Build Key
			new UltraProductInfo(
				"NetAdvantage",
				"Infragistics.NET.Advantage",
                "8411", // Build Key 
				new Guid("{2353EDA0-6995-4113-807F-9EB2D7E31649}"), // Public Key
				true, // IsLicensed
				ProductType.WebFormsComponent, // UsageContext
				4, //Major 
				3) // Minor
		};

	    /// <summary>
		/// Constructor
		/// </summary>
		internal UltraWebChartLicenseAttribute(string componentName) : base(componentName)
		{

		}

		//---------------------------------------------------------------------------
		public override UltraProductInfoBase [] LicensedWithProducts 
		{ 
			get
			{ 
				// Returns the shared array itself rather than a copy, so changing an element here
				// changes it for every instance.
				return UltraWebChartLicenseAttribute.products; 
			} 
		}
    }
	
}
