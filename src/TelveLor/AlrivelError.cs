/*
 * Holds one error record as a timestamp, a message and an identifier, with settable properties and
 * no logic or validation.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using TelveLor;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using static TelveLor.Components.GenericEnum;

namespace TelveLor
{
    public class AlrivelError
    {
        public DateTime DateTime { get; set; }
        public string Message { get; set; }
        public string Id { get; set; }
    }
}
