using System.Net;
using System.Threading.Tasks;
using DravaLix.Mobile.Tests.Helpers;
using DravaLix.Rest.Abstractions.Standard;
using DravaLix.Rest.Abstractions.Standard.Dtos;
using DravaLix.Rest.Abstractions.Standard.Exceptions;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DravaLix.Mobile.Tests.Foundation
{
    public class RestClientTests
    {
        private static IRestClient CreateClient() =>
            new Microsoft.Extensions.DependencyInjection.ServiceCollection()
                .AddDORVEREN(new Rest.Standard.IoC.IoCModule())
                .BuildServiceProvider()
                .GetRequiredService<IRestClient>();

        [Fact]
        public async Task Parameters_reach_the_server_and_a_200_maps_to_a_completed_response()
        {
            string seenPath = null, seenQuery = null, seenHeader = null;
            using var server = new TestHttpServer((request, response) =>
            {
                seenPath = request.Url.AbsolutePath;
                seenQuery = request.QueryString["culture"];
                seenHeader = request.Headers["X-Test"];
                response.AddHeader("ETag", "\"v1\"");
                return "{\"id\":42}";
            });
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
            Assert.Equal("\"v1\"", result.Headers["ETag"]);
            Assert.Null(result.ToException());
        }

        [Fact]
        public async Task A_500_gives_a_RestException_and_a_404_counts_as_ok_without_content()
        {
            using var server = new TestHttpServer((request, response) =>
            {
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
            Assert.True(missing.IsResponseOk);
            Assert.False(missing.HasContent);
            Assert.Null(missing.ToException());
        }
    }
}
