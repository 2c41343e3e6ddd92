namespace GarreRia.Methods
{
    public class FIFACheckStatusResponse : ResponseBase
    {
    }
}
