/*
 * Carries license data for a component class: the attribute hands a component name to its base
 * class and exposes one product table shared by every instance. A static constructor builds that
 * table once. It derives two two-digit key suffixes from a version string and joins them to fixed
 * two-digit prefixes, pairing each result with a registry path, a GUID and the version's major and
 * minor numbers. Each of the five product groups yields six entries: three runtime paths with the
 * first prefix, then the same three paths and GUIDs with the second prefix.
 */
namespace Infragistics.WebUI.Shared
{
	using System;

    /// <summary>
    /// Decorates an UltraXXX component class with license information.  
    /// </summary>
    /// <remarks>
    /// <p class="body">This attribute exists to support Infragistics' NetAdvantage suite's license-checking mechanism. 
    /// It records information about which product a component belongs to, the name of a useful setting in the registry, 
    /// and which subset of the suite's participating products have rights to distribute the component.</p>
    /// <p class="body">Each UltraXXX component that supports licensing is decorated by a different instance of UltraLicenseAttribute.  This information
    /// is then provided to the NetAdvantage licensing mechanism by a call to UltraLicenseException.cs's
    /// <see cref="Infragistics.WebUI.Shared.LicenseHelper.ValidateLicense"/> method, which looks up information about the 
    /// license key and either allows or disallows usage of the component.</p>
    /// </remarks>
    /// <seealso cref="Infragistics.WebUI.Shared.LicenseHelper"/>
    /// <seealso cref="Infragistics.WebUI.Shared.UltraLicenseAttributeBase"/>
    /// <seealso cref="Infragistics.WebUI.Shared.UltraLicenseException"/>
    [AttributeUsage(AttributeTargets.Class)]
	internal sealed class UltraLicenseAttribute : UltraLicenseAttributeBase
	{
		#region Private Variables

        // Since the licensing procedure should never modify this array we can share
        // it between instances
		//
		static readonly UltraProductInfoBase[] products;

		#endregion Private Variables

		#region Construction/Initialization
			/// <summary>
			/// Adds no state of its own; the component name is kept by the base class, and all
			/// product data comes from the static table.
			/// </summary>
			internal UltraLicenseAttribute( string componentName ) : base( componentName ) 
		{
        }
            
        /// <summary>
        /// Returns the static array itself rather than a copy, so every instance hands out the same
        /// reference, and a write into it would be seen by every component using this attribute.
        /// </summary>
        public override UltraProductInfoBase[] LicensedWithProducts { get { return products; } }

        /// <summary>
        /// Runs once, before the type is first used, so the table is built once per application
        /// domain; an exception here would leave the type unusable, as a failed static constructor
        /// does in .NET.
        /// </summary>
        static UltraLicenseAttribute()
        {
			// Version parses the four-part string; Major is 16 and Minor is 2, and only those two
			// parts are used below.
			var version = new Version( "16.2.20162.1023" );
            // The explicit casts keep only the low eight bits, so values above 255 would wrap; 16
            // and 2 fit unchanged.
            byte major = (byte)version.Major;
            byte minor = (byte)version.Minor;
			// Worked through with this version: 16 * 2 + 2 - 19 + 9 = 24. With byte inputs the sum
			// can be at most 755, so the unchecked context never changes the result here.
			int edition = unchecked( major * 2 + minor - 19 + 9 );

			// The "00" format pads to at least two digits: 24 gives "24" and 24 - 3 = 21 gives
			// "21"; a value under 10, such as 7, would give "07", and one above 99 would give
			// three digits.
			string keyPart_Ultimate = (edition).ToString( "00" );
			string keyPart_UltimateProfessional = (edition - 3).ToString( "00" );

            // Every entry below receives this same product type.
            var productType = ProductType.NetAdvantage;

            // Thirty entries in five groups of six. Each key string is a two-digit prefix joined
            // to a suffix from above, for example "91" + "24" = "9124". Within a group, each
            // runtime path keeps the same GUID in both halves, and every entry passes true plus
            // the same major and minor bytes. The first group spells its paths with escaped
            // backslashes and the others use verbatim strings; both forms yield the same
            // single-backslash text.
            products = new UltraProductInfoBase[] 
			{
				// Infragistics Ultimate - Key part "91" (or "52")
				//
				new UltraProductInfo( "Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR2x", "91" + keyPart_Ultimate, new Guid( "{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, productType, major, minor ), 
				new UltraProductInfo( "Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR3x", "91" + keyPart_Ultimate, new Guid( "{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, productType, major, minor ), 
				new UltraProductInfo( "Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR4x", "91" + keyPart_Ultimate, new Guid( "{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, productType, major, minor ), 
				new UltraProductInfo( "Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR2x", "52" + keyPart_UltimateProfessional, new Guid( "{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, productType, major, minor ), 
				new UltraProductInfo( "Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR3x", "52" + keyPart_UltimateProfessional, new Guid( "{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, productType, major, minor ), 
				new UltraProductInfo( "Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR4x", "52" + keyPart_UltimateProfessional, new Guid( "{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, productType, major, minor ), 

				// Infragistics Professional - Key part "92" (or "53")
				//
				new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR2x", "92" + keyPart_Ultimate, new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, productType, major, minor ), 
				new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR3x", "92" + keyPart_Ultimate, new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, productType, major, minor ), 
				new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR4x", "92" + keyPart_Ultimate, new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, productType, major, minor ), 
				new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR2x", "53" + keyPart_UltimateProfessional, new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, productType, major, minor ), 
				new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR3x", "53" + keyPart_UltimateProfessional, new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, productType, major, minor ), 
				new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR4x", "53" + keyPart_UltimateProfessional, new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, productType, major, minor ), 

				// NetAdvantage Select - Key part "93" (or "54")
				//
				new UltraProductInfo( "NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "93" + keyPart_Ultimate, new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, productType, major, minor ), 
				new UltraProductInfo( "NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "93" + keyPart_Ultimate, new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, productType, major, minor ), 
				new UltraProductInfo( "NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x", "93" + keyPart_Ultimate, new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, productType, major, minor ), 
				new UltraProductInfo( "NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "54" + keyPart_UltimateProfessional, new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, productType, major, minor ), 
				new UltraProductInfo( "NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "54" + keyPart_UltimateProfessional, new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, productType, major, minor ), 
				new UltraProductInfo( "NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x", "54" + keyPart_UltimateProfessional, new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, productType, major, minor ), 

				// NetAdvantage Web Client - Key part "94" (or "55")
				//
				new UltraProductInfo( "NetAdvantage Web Client", @"Infragistics\NetAdvantage\Net\Full\ASP.NET\CLR2x", "94" + keyPart_Ultimate, new Guid("{97A06D93-5B3B-47F6-9574-8E468CD26A79}"), true, productType, major, minor ), 
				new UltraProductInfo( "NetAdvantage Web Client", @"Infragistics\NetAdvantage\Net\Full\ASP.NET\CLR3x", "94" + keyPart_Ultimate, new Guid("{B3910BE2-00A6-4bfa-ADC3-7691CA93A38B}"), true, productType, major, minor ), 
				new UltraProductInfo( "NetAdvantage Web Client", @"Infragistics\NetAdvantage\Net\Full\ASP.NET\CLR4x", "94" + keyPart_Ultimate, new Guid("{A6864099-FAEB-4D9F-BE75-B88B4BF1423F}"), true, productType, major, minor ), 
				new UltraProductInfo( "NetAdvantage Web Client", @"Infragistics\NetAdvantage\Net\Full\ASP.NET\CLR2x", "55" + keyPart_UltimateProfessional, new Guid("{97A06D93-5B3B-47F6-9574-8E468CD26A79}"), true, productType, major, minor ), 
				new UltraProductInfo( "NetAdvantage Web Client", @"Infragistics\NetAdvantage\Net\Full\ASP.NET\CLR3x", "55" + keyPart_UltimateProfessional, new Guid("{B3910BE2-00A6-4bfa-ADC3-7691CA93A38B}"), true, productType, major, minor ), 
				new UltraProductInfo( "NetAdvantage Web Client", @"Infragistics\NetAdvantage\Net\Full\ASP.NET\CLR4x", "55" + keyPart_UltimateProfessional, new Guid("{A6864099-FAEB-4D9F-BE75-B88B4BF1423F}"), true, productType, major, minor ), 

				// Infragistics ASP.NET - Key part "47" (or "26")
				//
				new UltraProductInfo( "Infragistics ASP.NET", @"Infragistics\NetAdvantage\Net\Self\ASP.NET\CLR2x", "47" + keyPart_Ultimate, new Guid("{DF412E84-7A79-4c9c-A778-D9A721DE2D2F}"), true, productType, major, minor ), 
				new UltraProductInfo( "Infragistics ASP.NET", @"Infragistics\NetAdvantage\Net\Self\ASP.NET\CLR3x", "47" + keyPart_Ultimate, new Guid("{2504C93F-93A5-49bb-812A-4F8C9E339616}"), true, productType, major, minor ), 
				new UltraProductInfo( "Infragistics ASP.NET", @"Infragistics\NetAdvantage\Net\Self\ASP.NET\CLR4x", "47" + keyPart_Ultimate, new Guid("{35F6F8BC-92E0-4FC2-93DA-1542E20F423F}"), true, productType, major, minor ), 
				new UltraProductInfo( "Infragistics ASP.NET", @"Infragistics\NetAdvantage\Net\Self\ASP.NET\CLR2x", "26" + keyPart_UltimateProfessional, new Guid("{DF412E84-7A79-4c9c-A778-D9A721DE2D2F}"), true, productType, major, minor ), 
				new UltraProductInfo( "Infragistics ASP.NET", @"Infragistics\NetAdvantage\Net\Self\ASP.NET\CLR3x", "26" + keyPart_UltimateProfessional, new Guid("{2504C93F-93A5-49bb-812A-4F8C9E339616}"), true, productType, major, minor ), 
				new UltraProductInfo( "Infragistics ASP.NET", @"Infragistics\NetAdvantage\Net\Self\ASP.NET\CLR4x", "26" + keyPart_UltimateProfessional, new Guid("{35F6F8BC-92E0-4FC2-93DA-1542E20F423F}"), true, productType, major, minor ) 
			};
        }
		#endregion Construction/Initialization

	}

}
