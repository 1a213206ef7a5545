// Stand-in for the school's backend: the learn and live class paths.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;
using static SchoolServer.Api;

namespace SchoolServer
{
    public static class LearnRoutes
    {
        public static void Map(Api api)
        {
            var store = api.Store;

            // filled by the learn and live class area
        }
    }
}
