// Stand-in for InProductRegistration.dll, which activates the product with the licence server.
// No licence server is reached: activation is always refused.
namespace InProductRegistration
{
    public static class RegistrationMgr
    {
        public const int ActivationRefused = 1;

        public static int ActivateProduct()
        {
            return ActivationRefused;
        }
    }
}
