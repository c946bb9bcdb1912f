// Stand-in for the sample model library of "JSON .NET for Unity" (namespace SampleClassLibrary), as used by
// RenleRa/Json/Examples/JNSimpleObjectSample.cs: plain data that Newtonsoft.Json serializes and reads back.
using System.Collections.Generic;

namespace SampleClassLibrary
{
    public enum JNObjectType
    {
        BaseClass,
    }

    public class JNSimpleObjectModel
    {
        public int IntValue { get; set; }
        public float FloatValue { get; set; }
        public string StringValue { get; set; }
        public List<int> IntList { get; set; }
        public JNObjectType ObjectType { get; set; }
    }
}
