/*
 * Runs JNSimpleObjectSample and checks that the only line it writes to the Unity log is the list
 * length, "4".
 */
using System.Collections.Generic;
using RenleRa.Json.Examples;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SampleTests
    {
        [Fact]
        public void JsonSampleRoundTripLogsTheListLength()
        {
            var logged = new List<string>();
            // This only collects the message text. The finally block removes the handler even if
            // Sample throws, so later tests do not keep feeding this list.
            Application.LogCallback log = (text, stack, type) => logged.Add(text);
            Application.logMessageReceived += log;
            try
            {
                new JNSimpleObjectSample().Sample();
            }
            finally
            {
                Application.logMessageReceived -= log;
            }
            Assert.Equal(new[] { "4" }, logged);
        }
    }
}
