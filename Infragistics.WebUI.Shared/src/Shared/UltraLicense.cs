using System;
using System.ComponentModel;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// The licence a licensed component holds. No licence key exists for this build, so the
	/// UltraLicenseProvider creates none.
	/// </summary>
	public class UltraLicense : License
	{
		private string licenseKey;

		internal UltraLicense( string licenseKey )
		{
			this.licenseKey = licenseKey;
		}

		/// <summary>
		/// The licence key.
		/// </summary>
		public override string LicenseKey
		{
			get { return this.licenseKey; }
		}

		/// <summary>
		/// Releases the licence.
		/// </summary>
		public override void Dispose()
		{
			this.licenseKey = null;
		}
	}

	/// <summary>
	/// The licence provider of the licensed components. No licence key exists for this build:
	/// it grants no licence, so LicenseManager.Validate throws a LicenseException.
	/// </summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Grants no licence.
		/// </summary>
		/// <returns>Always null.</returns>
		public override License GetLicense( LicenseContext context, Type type, object instance, bool allowExceptions )
		{
			return null;
		}
	}

	/// <summary>
	/// Base of the attributes that name the products a component may be licensed with.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public abstract class UltraLicenseAttributeBase : Attribute
	{
		/// <summary>
		/// Creates the attribute for the named component.
		/// </summary>
		/// <param name="componentName">The component's name.</param>
		protected UltraLicenseAttributeBase( string componentName )
		{
		}

		/// <summary>
		/// The products the component may be licensed with.
		/// </summary>
		public abstract UltraProductInfoBase[] LicensedWithProducts
		{
			get;
		}
	}

	/// <summary>
	/// Base of the product descriptions a licence attribute names.
	/// </summary>
	public abstract class UltraProductInfoBase
	{
	}

	/// <summary>
	/// Describes a product a component may be licensed with.
	/// </summary>
	public class UltraProductInfo : UltraProductInfoBase
	{
		/// <summary>
		/// Creates the product description.
		/// </summary>
		public UltraProductInfo( string productName, string keyName, string buildKey, Guid publicKey, bool isLicensed, ProductType usageContext, int major, int minor )
		{
		}
	}
}
