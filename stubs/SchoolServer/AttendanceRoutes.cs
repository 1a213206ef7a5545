// Stand-in for the school's backend: the attendance, leave, calendar, time table, exam and marks paths.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;
using static SchoolServer.Api;

namespace SchoolServer
{
    public static class AttendanceRoutes
    {
        public static void Map(Api api)
        {
            var store = api.Store;

            // filled by the attendance area
        }
    }
}
