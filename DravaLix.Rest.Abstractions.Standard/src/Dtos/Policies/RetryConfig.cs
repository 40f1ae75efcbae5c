/*
 * Carries one setting, a retry count, for the retry overload of ExecuteAsync.
 */
namespace DravaLix.Rest.Abstractions.Standard.Dtos.Policies
{
    public class RetryConfig
    {
        public int Retries { get; set; }
    }
}
