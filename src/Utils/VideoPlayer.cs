using Microsoft.JSInterop;

namespace zenlanix.Utils
{
    public class VideoPlayer
    {
        public static IJSRuntime js;
	   public VideoPlayer() { }
	   private static VideoPlayer instance = null;
        private static double timegot;
        /// <summary>
        /// Fire-and-forget: timegot is updated only when the JavaScript call finishes, and a call
        /// that fails leaves it as it was.
        /// </summary>
        public static async void getcurrenttime()
        {
            try
            {
                timegot = await js.InvokeAsync<double>("playergetcurrenttime");
            }
            catch (Exception)
            {
            }
        }
        public static double currenttime {
		get { 
				if (instance == null) { 
					instance = new VideoPlayer();
				}
                getcurrenttime();
                // Returns the value from an earlier query, not the one just started, so reads lag
                // one call behind.
                return timegot; }
		set {
                js.InvokeVoidAsync("playersetcurrenttime", value);
            }
	}
		
		public static void play()
		{
			js.InvokeVoidAsync("play");
        }
        public static void pause()
        {
            js.InvokeVoidAsync("pause");
        }
    }
}
