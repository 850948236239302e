/*
 * Category attribute whose category name is a resource key, turned into text through SR.GetString
 * when the category is localized.
 */
namespace Infragistics.WebUI.WebDataInput {
	using System;
	using System.ComponentModel;
	[AttributeUsage( AttributeTargets.All, AllowMultiple=false, Inherited=true )]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute {
		public LocalizedCategoryAttribute( string category ) : base( category ) { }

		protected override string GetLocalizedString(string value) {
			return SR.GetString(value);
		}
	}
}
