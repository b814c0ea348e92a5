/*
 * Starts the service by handing control to Main.Main_Method.
 */
namespace rateClickService
{
    internal static class program
    {
        public static void Main()
        {
            rateClickService.Main.Main_Method();
        }
    }
}
