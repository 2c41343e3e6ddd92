/*
 * Request to the access-check module that carries only the inherited client-type parameter.
 */
namespace GarreRia.Methods
{
    using GarreRia.Attributes;

    public class CheckAccessMethod : NetMethodBaseWithClientType<CheckAccessResponse>
    {
        public override string Module => "checkallowaccess.ashx";
    }
}
