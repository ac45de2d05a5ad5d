/*
 * The library's Properties namespace, which PaymentProfile.cs and PaymentRequest.cs import. It
 * holds no types.
 */
namespace BraneLia.CimLib.Properties
{
}
