/*
 * Drives the REST client resolved from the Rest module against local TestHttpServer instances. The
 * tests check how a request's segments, query and headers reach the wire, and how status codes map
 * to response state and exceptions. They also check that an auth token is not carried over to a
 * later request, and how retry and circuit-breaker configs behave. Each test starts its own
 * servers on free loopback ports and disposes them at the end, so tests never share endpoints.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using DravaLix.Mobile.Tests.Helpers;
using DravaLix.Rest.Abstractions.Standard;
using DravaLix.Rest.Abstractions.Standard.Dtos;
using DravaLix.Rest.Abstractions.Standard.Dtos.Policies;
using DravaLix.Rest.Abstractions.Standard.Exceptions;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DravaLix.Mobile.Tests.Foundation
{
    public class RestClientTests
    {
        /// <summary>
        /// Builds a new container on each call, so no test takes its client from a provider another
        /// test built.
        /// </summary>
        private static IRestClient CreateClient() =>
            new Microsoft.Extensions.DependencyInjection.ServiceCollection()
                .AddDORVEREN(new Rest.Standard.IoC.IoCModule())
                .BuildServiceProvider()
                .GetRequiredService<IRestClient>();

        [Fact]
        public async Task Parameters_reach_the_server_and_a_200_maps_to_a_completed_response()
        {
            // Set inside the handler, which runs on the server's background loop; they are read
            // only after the awaited call returns, by which time the handler has finished.
            string seenPath = null, seenQuery = null, seenHeader = null;
            using var server = new TestHttpServer((request, response) =>
            {
                seenPath = request.Url.AbsolutePath;
                seenQuery = request.QueryString["culture"];
                seenHeader = request.Headers["X-Test"];
                response.AddHeader("ETag", "\"v1\"");
                return "{\"id\":42}";
            });
            // The {id} placeholder in Resource is filled from SegmentParameters, so the server is
            // expected to see the path /assets/42.
            var restRequest = new RestRequest { Uri = server.BaseUri, Resource = "assets/{id}", Method = Method.GET };
            restRequest.SegmentParameters.Add("id", "42");
            restRequest.QueryStringParameters.Add("culture", "en");
            restRequest.Headers.Add("X-Test", "abc");

            var result = await CreateClient().ExecuteAsync(restRequest);

            Assert.Equal("/assets/42", seenPath);
            Assert.Equal("en", seenQuery);
            Assert.Equal("abc", seenHeader);
            Assert.Equal(ResponseStatus.Completed, result.Status);
            Assert.True(result.HasContent);
            Assert.Equal("{\"id\":42}", result.Content);
            // The server sends the ETag value with quotes, and the quotes are expected to come
            // through unchanged in the response headers.
            Assert.Equal("\"v1\"", result.Headers["ETag"]);
            Assert.Null(result.ToException());
        }

        [Fact]
        public async Task A_500_gives_a_RestException_and_a_404_counts_as_ok_without_content()
        {
            using var server = new TestHttpServer((request, response) =>
            {
                // One handler serves both requests: 404 for the /missing path, 500 for any other.
                response.StatusCode = request.Url.AbsolutePath == "/missing" ? 404 : 500;
                return "failure";
            });
            var client = CreateClient();

            var error = await client.ExecuteAsync(new RestRequest { Uri = server.BaseUri, Resource = "broken" });
            var missing = await client.ExecuteAsync(new RestRequest { Uri = server.BaseUri, Resource = "missing" });

            Assert.Equal(HttpStatusCode.InternalServerError, error.StatusCode);
            Assert.False(error.IsResponseOk);
            Assert.IsType<RestException>(error.ToException());
            Assert.Contains("InternalServerError", error.ToExceptionMessage());
            // A 404 is expected to count as OK with no content and no exception, even though the
            // server sent a body.
            Assert.True(missing.IsResponseOk);
            Assert.False(missing.HasContent);
            Assert.Null(missing.ToException());
        }

        [Fact]
        public async Task A_token_goes_only_with_its_own_request()
        {
            // seenBySecond starts non-null, so the final null check proves the second server ran
            // and got no Authorization header, rather than never being reached.
            string seenByFirst = null, seenBySecond = "none yet";
            using var first = new TestHttpServer((request, response) => { seenByFirst = request.Headers["Authorization"]; return "{}"; });
            using var second = new TestHttpServer((request, response) => { seenBySecond = request.Headers["Authorization"]; return "{}"; });
            var client = CreateClient();

            await client.ExecuteAsync(new RestRequest { Uri = first.BaseUri, Resource = "me", Token = new OAuthToken { AccessToken = "secret", TokenType = TokenType.Bearer } });
            await client.ExecuteAsync(new RestRequest { Uri = second.BaseUri, Resource = "public" });

            Assert.Equal("Bearer secret", seenByFirst);
            Assert.Null(seenBySecond);
        }

        [Fact]
        public async Task A_retry_stays_on_its_host_while_another_request_runs_and_a_breaker_opens_after_repeated_failures()
        {
            using var otherArrived = new ManualResetEventSlim();
            var attempts = 0;
            using var retried = new TestHttpServer((request, response) =>
            {
                // The first attempt fails, once the other request has arrived or a second has gone by.
                if (Interlocked.Increment(ref attempts) > 1)
                    return "retried";
                // Blocks the retried server's loop until the other request arrives or a second
                // passes, so the two requests overlap while the first attempt is failing. The wait
                // result is ignored, so the test goes on even if the other request never comes.
                otherArrived.Wait(1000);
                response.StatusCode = 500;
                return "busy";
            });
            using var other = new TestHttpServer((request, response) => { otherArrived.Set(); return "other"; });
            var failures = 0;
            using var failing = new TestHttpServer((request, response) => { Interlocked.Increment(ref failures); response.StatusCode = 503; return "down"; });
            var client = CreateClient();

            // first is started but not awaited before second begins. With Retries = 1, the single
            // retry must go back to the retried server and not to the host of the concurrent
            // request, or its content would not be "retried".
            var first = client.ExecuteAsync(new RestRequest { Uri = retried.BaseUri, Resource = "a" }, new RetryConfig { Retries = 1 });
            var second = client.ExecuteAsync(new RestRequest { Uri = other.BaseUri, Resource = "b" });
            Assert.Equal("retried", (await first).Content);
            Assert.Equal("other", (await second).Content);

            // Two handled failures open the breaker for a minute, longer than the rest of the test
            // runs.
            var breaker = new CircuitBreakerConfig { HandledEventsAllowedBeforeBreaking = 2, DurationOfBreak = TimeSpan.FromMinutes(1) };
            for (var i = 0; i < 2; i++)
                Assert.Equal(HttpStatusCode.ServiceUnavailable, (await client.ExecuteAsync(new RestRequest { Uri = failing.BaseUri, Resource = "c" }, breaker)).StatusCode);
            // The third call is refused by the open breaker without reaching the server, which is
            // why the failure counter stays at two.
            await Assert.ThrowsAnyAsync<Polly.CircuitBreaker.BrokenCircuitException>(() => client.ExecuteAsync(new RestRequest { Uri = failing.BaseUri, Resource = "c" }, breaker));
            Assert.Equal(2, failures);
        }
    }
}
