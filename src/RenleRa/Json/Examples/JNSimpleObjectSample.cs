/*
 * Shows a Json.NET round trip: it builds a model holding an int, a float, a string, an int list
 * and an enum value, serializes it to a JSON string, deserializes that string into a new instance
 * and logs the list's length.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using SampleClassLibrary;

namespace RenleRa.Json.Examples
{
    public class JNSimpleObjectSample
    {

        public JNSimpleObjectSample()
        {

        }

        public void Sample()
        {
            //Create a simple object which we can convert to JSON
            JNSimpleObjectModel jnObj = new JNSimpleObjectModel();
            jnObj.IntValue = 5;
            jnObj.FloatValue = 4.98f;
            jnObj.StringValue = "Simple Object";
            jnObj.IntList = new List<int>() { 4, 7, 25, 34 };
            jnObj.ObjectType = JNObjectType.BaseClass;

            // Serialize the Object Into a JSON string
            string json = JsonConvert.SerializeObject(jnObj);

            //Deserialize the returned JSON into an object of JNSimpleObjectModel
            JNSimpleObjectModel jnObjFromJSON = JsonConvert.DeserializeObject<JNSimpleObjectModel>(json);

            // With the four list values set above, a faithful round trip logs 4.
            Debug.Log(jnObjFromJSON.IntList.Count);
        }
    }
}
