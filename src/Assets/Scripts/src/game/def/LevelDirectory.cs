using System.Collections.Generic;
using System.Xml.Serialization;

namespace Assets.Scripts.src.game.def
{
	[System.Serializable]
	public class LevelDirectory
	{
		/// <summary>
		/// Level directory - basicly a XML of all levels
		/// </summary>
		[XmlElement("LevelDefVO")]
		public List<LevelDefVO> _LevelDefinisions = new List<LevelDefVO>();
	}
}
