// Stand-in for IUSWrapper.dll: the company realm of the identity service and its exception.
using System;

namespace IUSWrapper
{
    public class IRealm
    {
        public _taxIdentifier[] taxIdentifier;

        public struct _taxIdentifier
        {
            public string taxRegion;
            public string taxIdentifierType;
            public string taxIdentifierValue;
        }

        public IRealm Copy()
        {
            return new IRealm { taxIdentifier = taxIdentifier == null ? null : (_taxIdentifier[])taxIdentifier.Clone() };
        }
    }

    public class IUSWrapperException : Exception
    {
        public IUSWrapperException(string message) : base(message)
        {
        }
    }
}
