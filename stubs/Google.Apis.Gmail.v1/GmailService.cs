// Stand-in for the Google.Apis.Gmail.v1 client library, which the package registry does not serve
// here: only the members that Fenrenix calls. Each request is a Google.Apis ClientServiceRequest,
// so Execute() sends the real Gmail v1 REST call with the credential of the Initializer and reads
// the JSON answer into the classes of Data.cs.
using System.Collections.Generic;
using Google.Apis.Discovery;
using Google.Apis.Requests;
using Google.Apis.Services;
using Google.Apis.Util;

namespace Google.Apis.Gmail.v1
{
    public class GmailService : BaseClientService
    {
        public GmailService(Initializer initializer) : base(initializer)
        {
            Users = new UsersResource(this);
        }

        public UsersResource Users { get; private set; }

        public override string Name { get { return "gmail"; } }

        public override string BaseUri { get { return "https://gmail.googleapis.com/"; } }

        public override string BasePath { get { return ""; } }

        public override IList<string> Features { get { return new string[0]; } }

        public class Scope
        {
            /// <summary>
            /// Only GmailModify is defined here; the library's Scope class also lists the other
            /// Gmail scopes, such as GmailReadonly.
            /// </summary>
            public const string GmailModify = "https://www.googleapis.com/auth/gmail.modify";
        }
    }

    /// <summary>A Gmail v1 request on users/{userId}/...: the user id is its path parameter.</summary>
    public abstract class GmailRequest<TResponse> : ClientServiceRequest<TResponse>
    {
        private readonly string restPath;
        private readonly string httpMethod;

        protected GmailRequest(IClientService service, string userId, string restPath, string httpMethod) : base(service)
        {
            UserId = userId;
            this.restPath = restPath;
            this.httpMethod = httpMethod;
            InitParameters();
        }

        [RequestParameter("userId", RequestParameterType.Path)]
        public string UserId { get; private set; }

        public override string MethodName { get { return restPath; } }

        public override string RestPath { get { return "gmail/v1/users/{userId}/" + restPath; } }

        public override string HttpMethod { get { return httpMethod; } }

        protected override void InitParameters()
        {
            base.InitParameters();
            AddParameter("userId", "path", true);
        }

        protected void AddParameter(string name, string type, bool required)
        {
            RequestParameters.Add(name, new Parameter { Name = name, ParameterType = type, IsRequired = required });
        }
    }

    /// <summary>A request on one thread or message of the user: its id is a second path parameter.</summary>
    public abstract class GmailItemRequest<TResponse> : GmailRequest<TResponse>
    {
        protected GmailItemRequest(IClientService service, string userId, string id, string restPath, string httpMethod)
            : base(service, userId, restPath, httpMethod)
        {
            Id = id;
        }

        [RequestParameter("id", RequestParameterType.Path)]
        public string Id { get; private set; }

        protected override void InitParameters()
        {
            base.InitParameters();
            AddParameter("id", "path", true);
        }
    }

    public class UsersResource
    {
        private readonly IClientService service;

        public UsersResource(IClientService service)
        {
            this.service = service;
            Labels = new LabelsResource(service);
            Threads = new ThreadsResource(service);
            Messages = new MessagesResource(service);
        }

        public LabelsResource Labels { get; private set; }

        public ThreadsResource Threads { get; private set; }

        public MessagesResource Messages { get; private set; }

        public GetProfileRequest GetProfile(string userId)
        {
            return new GetProfileRequest(service, userId);
        }

        public class GetProfileRequest : GmailRequest<Data.Profile>
        {
            public GetProfileRequest(IClientService service, string userId) : base(service, userId, "profile", "GET") { }
        }

        public class LabelsResource
        {
            private readonly IClientService service;

            public LabelsResource(IClientService service)
            {
                this.service = service;
            }

            public ListRequest List(string userId)
            {
                return new ListRequest(service, userId);
            }

            public class ListRequest : GmailRequest<Data.ListLabelsResponse>
            {
                public ListRequest(IClientService service, string userId) : base(service, userId, "labels", "GET") { }
            }
        }

        public class ThreadsResource
        {
            private readonly IClientService service;

            public ThreadsResource(IClientService service)
            {
                this.service = service;
            }

            public ListRequest List(string userId)
            {
                return new ListRequest(service, userId);
            }

            public TrashRequest Trash(string userId, string id)
            {
                return new TrashRequest(service, userId, id);
            }

            public ModifyRequest Modify(Data.ModifyThreadRequest body, string userId, string id)
            {
                return new ModifyRequest(service, body, userId, id);
            }

            /// <summary>
            /// Only q and pageToken can be set here; the library's threads.list request also takes
            /// maxResults, labelIds and includeSpamTrash.
            /// </summary>
            public class ListRequest : GmailRequest<Data.ListThreadsResponse>
            {
                public ListRequest(IClientService service, string userId) : base(service, userId, "threads", "GET") { }

                [RequestParameter("q", RequestParameterType.Query)]
                public string Q { get; set; }

                [RequestParameter("pageToken", RequestParameterType.Query)]
                public string PageToken { get; set; }

                protected override void InitParameters()
                {
                    base.InitParameters();
                    AddParameter("q", "query", false);
                    AddParameter("pageToken", "query", false);
                }
            }

            public class TrashRequest : GmailItemRequest<Data.Thread>
            {
                public TrashRequest(IClientService service, string userId, string id) : base(service, userId, id, "threads/{id}/trash", "POST") { }
            }

            public class ModifyRequest : GmailItemRequest<Data.Thread>
            {
                private readonly Data.ModifyThreadRequest body;

                public ModifyRequest(IClientService service, Data.ModifyThreadRequest body, string userId, string id)
                    : base(service, userId, id, "threads/{id}/modify", "POST")
                {
                    this.body = body;
                }

                protected override object GetBody()
                {
                    return body;
                }
            }
        }

        public class MessagesResource
        {
            private readonly IClientService service;

            public MessagesResource(IClientService service)
            {
                this.service = service;
            }

            public GetRequest Get(string userId, string id)
            {
                return new GetRequest(service, userId, id);
            }

            /// <summary>
            /// This stub has no format parameter, unlike the library's GetRequest, so the call
            /// never sends a format and gets the server's default full format.
            /// </summary>
            public class GetRequest : GmailItemRequest<Data.Message>
            {
                public GetRequest(IClientService service, string userId, string id) : base(service, userId, id, "messages/{id}", "GET") { }
            }
        }
    }
}
