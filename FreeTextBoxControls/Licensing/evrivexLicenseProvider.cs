/*
 * Links mycontrols to a custom LicenseProvider through the LicenseProvider attribute, so the
 * mycontrols constructor calls LicenseManager.Validate, which asks
 * evrivexLicenseProvider.GetLicense for a license.
 */
using  System;
using  System.ComponentModel ;
using    System.Reflection ;
using  System.Web.UI ;



namespace FreeTextBoxControls.Licensing
{
	public class evrivexLicenseProvider : LicenseProvider
	{
		public override  License GetLicense (LicenseContext context, Type type, object instance, bool allowExceptions)
		{

			// Reads the saved key and a service for this provider's own type, but neither result
			// is used.
			string savedlicensekey = context.GetSavedLicenseKey(GetType(),Assembly.GetAssembly(GetType())) ;
			object serv = context.GetService (GetType()); 
			context.SetSavedLicenseKey(GetType(),"key") ;
			// Returns null, which LicenseManager.Validate treats as no valid license.
			return null ;
		}

	}

	public class evrivexLicense : License
	{
		public byte Level = (byte)0 ; 
		public override void Dispose()
		{
		}


		public override string LicenseKey
		{
			get { return null ; }

		}
	}

	[LicenseProvider(typeof(evrivexLicenseProvider))]
	public class mycontrols : Control
	{
        /// <summary>
        /// Holds whatever Validate returns, cast to evrivexLicense.
        /// </summary>
        private evrivexLicense lic;
        public mycontrols()
        {
            // Next line validates a license and 
            // instantiates the licensed component.
            lic = (evrivexLicense)LicenseManager.Validate(typeof(mycontrols), this);
        }

    }


}
