using System;
using System.ComponentModel;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// The kind of product a license key belongs to.
	/// </summary>
	public enum ProductType
	{
		NetAdvantage = 0,
	}

	/// <summary>
	/// Base of the attribute that names the products a licensed component is distributed with.
	/// </summary>
	public abstract class UltraLicenseAttributeBase : Attribute
	{
		private readonly string componentName;

		protected UltraLicenseAttributeBase(string componentName)
		{
			this.componentName = componentName;
		}

		/// <summary>
		/// The name of the licensed component.
		/// </summary>
		public string ComponentName
		{
			get { return this.componentName; }
		}

		/// <summary>
		/// The products whose license allows the component.
		/// </summary>
		public abstract UltraProductInfoBase[] LicensedWithProducts { get; }
	}

	/// <summary>
	/// Describes one product a licensed component is distributed with.
	/// </summary>
	public abstract class UltraProductInfoBase
	{
	}

	/// <summary>
	/// A product, the registry key that holds its license, its key part, its id and version.
	/// </summary>
	public class UltraProductInfo : UltraProductInfoBase
	{
		private readonly string name, registryKey, keyPart;
		private readonly Guid id;
		private readonly bool isSuite;
		private readonly ProductType productType;
		private readonly byte majorVersion, minorVersion;

		public UltraProductInfo(string name, string registryKey, string keyPart, Guid id, bool isSuite, ProductType productType, byte majorVersion, byte minorVersion)
		{
			this.name = name;
			this.registryKey = registryKey;
			this.keyPart = keyPart;
			this.id = id;
			this.isSuite = isSuite;
			this.productType = productType;
			this.majorVersion = majorVersion;
			this.minorVersion = minorVersion;
		}
	}

	/// <summary>
	/// The license of a component.
	/// </summary>
	public abstract class UltraLicense : License
	{
	}

	/// <summary>
	/// A component that holds the license it was validated with.
	/// </summary>
	public interface IUltraLicensedComponent
	{
		UltraLicense License { get; }
	}
}
