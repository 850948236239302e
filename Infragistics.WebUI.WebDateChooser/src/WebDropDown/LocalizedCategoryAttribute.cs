using System;
using System.ComponentModel;

namespace Infragistics.WebUI.WebDropDown
{
	/// <summary>
	/// A CategoryAttribute whose argument is a resource name (LC_*), looked up in WebSchedule.SR (the part's one resource).
	/// </summary>
	[AttributeUsage( AttributeTargets.All, AllowMultiple=false, Inherited=true )]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string category) : base( category ) {}

		/// <summary>
		/// CategoryAttribute calls this once to turn the resource name into the shown text; null
		/// keeps the name.
		/// </summary>
		protected override string GetLocalizedString(string value)
		{
			return WebSchedule.SR.GetString( value );
		}
	}
}
