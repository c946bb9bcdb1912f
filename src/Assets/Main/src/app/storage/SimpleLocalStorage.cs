/*
 * Stores values in PlayerPrefs as JSON strings through Json.NET and reads them back by key into a
 * requested type.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

namespace Assets.Main.src.app.storage
{
    public static class SimpleLocalStorage
    {

        public static void Set(String key, object value)
        {
            PlayerPrefs.SetString (key, JsonConvert.SerializeObject(value));
        }

        public static T Get<T>(String key)
        {
            String json = PlayerPrefs.GetString (key);
			return JsonConvert.DeserializeObject<T>(json);
        }

		/// <summary>
		/// Returns default(T) both when the key is absent and when reading or parsing throws, so
		/// callers cannot tell these cases apart.
		/// </summary>
		public static T GetOrNull<T>(String key)
		{
			try{
				if(PlayerPrefs.HasKey(key)){
					String json = PlayerPrefs.GetString(key);
					return JsonConvert.DeserializeObject<T>(json);
				} else {
					return default(T);
				}
			}catch(Exception){
				return default(T);
			}
		}

        public static bool Exists (String key)
        {
			return PlayerPrefs.HasKey (key);
        }

        public static void Delete (String key)
        {
            PlayerPrefs.DeleteKey (key);
        }
    }
}
