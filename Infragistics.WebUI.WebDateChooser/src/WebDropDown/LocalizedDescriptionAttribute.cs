using System;

namespace Infragistics.WebUI.WebDropDown
{
	/// <summary>
	/// The WebSchedule namespace's LocalizedDescriptionAttribute (a description looked up in the part's
	/// resource) under this namespace's name.
	/// </summary>
	[AttributeUsage( AttributeTargets.All, AllowMultiple=false, Inherited=true )]
	internal sealed class LocalizedDescriptionAttribute : WebSchedule.LocalizedDescriptionAttribute
	{
		public LocalizedDescriptionAttribute(string description) : base( description ) {}
	}
}
