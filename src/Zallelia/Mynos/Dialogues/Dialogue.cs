using System.Collections.Generic;
using Zallelia.Mynos.Collections;

namespace Zallelia.Mynos.Dialogues
{
	/// <summary>
	/// A dialogue: its layers of options, its own variables and the layer it is on.
	/// </summary>
	public class Dialogue
	{
		public Dialogue()
		{
			Layers = new List<DialogueLayer>();
			VariableTable = new VariableTable();
		}

		/// <summary>
		/// The dialogue's name.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The layers of options.
		/// </summary>
		public List<DialogueLayer> Layers { get; set; }

		/// <summary>
		/// The dialogue's variables.
		/// </summary>
		public VariableTable VariableTable { get; set; }

		/// <summary>
		/// The index of the layer whose options are offered.
		/// </summary>
		public int CurrentLayer { get; set; }
	}
}
