using BraneLia.CimLib.Interfaces;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib.Common
{
    class ServiceProviderFactory
    {
        static ICimService service = null;

        /// <summary>
        /// The service is kept while the same cimlib asks for it; a call with another cimlib gets a
        /// new service bound to that one. The check has no lock, so two threads calling at once can
        /// each create an instance.
        /// </summary>
        internal static ICimService GetService(CimLibInternal cimlib)
        {
            if (service == null || service.CimLib != cimlib)
            {
                service = new BraneLia.CimLib.AuthorizeNet.AuthorizeNetCimService(cimlib);
            }

            return service;
        }
    }
}
