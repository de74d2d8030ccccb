/*
 * Plain data holders for a default anticipation, a colour list, and an integer time.
 */
namespace zenlanix.modeles
{
    public class Parametres
    {
        public double anticipationpardefaut { get; set; }
        public List<string> couleurs {  get; set; }
    }
    public class Timeaction
	{
		public int Time { get; set; }
	}
}
