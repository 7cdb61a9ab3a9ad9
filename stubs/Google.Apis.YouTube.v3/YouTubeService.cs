// Stand-in for the YouTube Data API v3 client (Google.Apis.YouTube.v3), which no registry here
// serves: only the search request that MainWindow.SearchYouTube sends, built on the Google.Apis
// client library, which sends it and reads the JSON answer.
using System.Collections.Generic;
using Google.Apis.Discovery;
using Google.Apis.Requests;
using Google.Apis.Services;
using Google.Apis.Util;

namespace Google.Apis.YouTube.v3
{
    public class YouTubeService : BaseClientService
    {
        public YouTubeService(Initializer initializer) : base(initializer)
        {
            Search = new SearchResource(this);
        }

        public SearchResource Search { get; }

        public override string Name => "youtube";
        public override string BaseUri => BaseUriOverride ?? "https://youtube.googleapis.com/";
        public override string BasePath => "";
        public override IList<string> Features => new string[0];
    }

    public class SearchResource
    {
        private readonly IClientService service;

        public SearchResource(IClientService service)
        {
            this.service = service;
        }

        public ListRequest List(string part)
        {
            return new ListRequest(service, part);
        }

        /// <summary>GET youtube/v3/search: the search results for Q, at most MaxResults.</summary>
        public class ListRequest : ClientServiceRequest<Data.SearchListResponse>
        {
            public ListRequest(IClientService service, string part) : base(service)
            {
                Part = part;
                InitParameters();
            }

            [RequestParameter("part", RequestParameterType.Query)]
            public string Part { get; private set; }

            [RequestParameter("q", RequestParameterType.Query)]
            public string Q { get; set; }

            [RequestParameter("maxResults", RequestParameterType.Query)]
            public long? MaxResults { get; set; }

            public override string MethodName => "list";
            public override string HttpMethod => "GET";
            public override string RestPath => "youtube/v3/search";

            protected override void InitParameters()
            {
                base.InitParameters();
                // Only these three query parameters are registered in this stub; the real search
                // request also has others, such as type, order and pageToken.
                RequestParameters.Add("part", new Parameter { Name = "part", IsRequired = true, ParameterType = "query" });
                RequestParameters.Add("q", new Parameter { Name = "q", IsRequired = false, ParameterType = "query" });
                RequestParameters.Add("maxResults", new Parameter { Name = "maxResults", IsRequired = false, ParameterType = "query" });
            }
        }
    }
}

namespace Google.Apis.YouTube.v3.Data
{
    // The JSON answer's fields, matched by name: items[].id.kind, id.videoId, snippet.title and
    // snippet.thumbnails.high.url.
    public class SearchListResponse : IDirectResponseSchema
    {
        /// <summary>
        /// Only items and the ETag are kept in this stub; the real response also carries
        /// nextPageToken, pageInfo and more.
        /// </summary>
        public IList<SearchResult> Items { get; set; }
        public string ETag { get; set; }
    }

    public class SearchResult
    {
        public ResourceId Id { get; set; }
        public SearchResultSnippet Snippet { get; set; }
    }

    public class ResourceId
    {
        public string Kind { get; set; }
        public string VideoId { get; set; }
    }

    public class SearchResultSnippet
    {
        public string Title { get; set; }
        public ThumbnailDetails Thumbnails { get; set; }
    }

    public class ThumbnailDetails
    {
        /// <summary>
        /// Only the high size is kept in this stub; the real ThumbnailDetails also has default,
        /// medium, standard and maxres sizes.
        /// </summary>
        public Thumbnail High { get; set; }
    }

    public class Thumbnail
    {
        public string Url { get; set; }
    }
}
