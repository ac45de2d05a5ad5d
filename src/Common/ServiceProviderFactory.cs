using BraneLia.CimLib.Interfaces;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib.Common
{
    class ServiceProviderFactory
    {
        static ICimService service = null;

        /// <summary>
        /// Only the first call creates the service, so the cimlib passed on every later call is
        /// ignored and the first one stays bound for the life of the process. The null check has no
        /// lock, so two threads calling at once can each create an instance.
        /// </summary>
        internal static ICimService GetService(CimLibInternal cimlib)
        {
            if (service == null)
            {
                service = new BraneLia.CimLib.AuthorizeNet.AuthorizeNetCimService(cimlib);
            }

            return service;
        }
    }
}
