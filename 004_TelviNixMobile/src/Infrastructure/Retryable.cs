/*
 * Checks a condition up to maxTries times, sleeping delayMs after each false check, and runs the
 * action once on the first true check.
 */
namespace TelviNix.Mobile.Infrastructure
{
    public static class Retryable
    {
        public static bool ExecuteIf(Func<bool> executionCondition, Action action, int maxTries, int delayMs = 0)
        {
            var success = false;
            var attempt = 0;
            // The do-while always checks at least once, even when maxTries is 0; with maxTries 3
            // and three false checks it sleeps three times and returns false.
            do
            {
                attempt++;
                if (executionCondition())
                {
                    action();
                    success = true;
                }
                else
                {
                    Thread.Sleep(delayMs);
                }
            } while (!success && attempt < maxTries);

            return success;
        }
    }
}
