namespace Toy_Blast.Code_Files
{
    /// <summary>
    /// Completion flag: given to a tween or timeline as its callback, is_finished turns true when
    /// it completes. The waiting code reads it and resets it.
    /// </summary>
    public class OnComlpete : TweenEngine.TweenCallback
    {
        public bool is_finished;

        public void onEvent(int type, TweenEngine.BaseTween source)
        {
            is_finished = true;
        }
    }
}
