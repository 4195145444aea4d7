namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The tutorial a TutorialView shows.
	/// </summary>
	public class TutorialDatapack
	{
		public TutorialDatapack(Tutorials tutorial)
		{
			Tutorial = tutorial;
		}

		public Tutorials Tutorial { get; private set; }
	}
}
