// Stand-in for IUSIntegrator.dll, which reads and writes the company realm on the identity
// service. The service is an in-memory stand-in: RealmServer holds the company realm, and an EIN
// that is not nine digits is refused.
using System;
using System.Linq;
using IUSWrapper;

namespace IUSIntegrator
{
    public static class RealmServer
    {
        public static IRealm CompanyRealm;
    }

    public class IUSIntegratorClass
    {
        // The in-memory server is read directly, so there is no cache to use.
        public IRealm ReadCompanyInfo(bool useCache)
        {
            return RealmServer.CompanyRealm == null ? null : RealmServer.CompanyRealm.Copy();
        }

        public void UpdateCompanyInfoToServer(ref IRealm realm)
        {
            foreach (IRealm._taxIdentifier identifier in realm.taxIdentifier ?? new IRealm._taxIdentifier[0])
            {
                string value = identifier.taxIdentifierValue ?? "";
                if (identifier.taxIdentifierType == "EIN" && (value.Length != 9 || !value.All(char.IsDigit)))
                {
                    throw new IUSIntegratorException("The server refused the EIN " + value + ": it must be nine digits.");
                }
            }
            RealmServer.CompanyRealm = realm.Copy();
        }
    }

    public class IUSIntegratorException : Exception
    {
        public IUSIntegratorException(string message) : base(message)
        {
        }
    }
}
