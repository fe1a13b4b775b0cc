// Stand-in for InstallMigrationHelper.dll, which checks a licence before a migration and
// activates it. No licence server is reached: every check and activation is refused.
namespace InstallMigrationHelper
{
    public static class ValidationHelper
    {
        public static bool CanProceedForMigration(string licenseNumber, string eoc)
        {
            return false;
        }

        public static bool ActivateQB(string licenseNumber)
        {
            return false;
        }
    }
}
