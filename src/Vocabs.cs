/*
 * Loads 81 resource strings, Vocab_0 to Vocab_80, into a table. The indexer picks the table column
 * from Globals.language.
 */
namespace FarseerPhysics {
	using System.Resources;

	public class Vocabs
	{
		string[,] data;

		public Vocabs() {
			ResourceManager resourceMan = new ResourceManager("MinerWarfare.Vocab", typeof(Vocabs).Assembly);
			data = new string[81, 1];
			for (int i = 0; i < 81; i++)
				data[i, 0] = resourceMan.GetString(string.Format("Vocab_{0}", i));
		}
    
		public string this[int index] {
			get {
				return data[index, (int)Globals.language];
			}
		}
	}
}
