namespace Shared.Helpers
{
    /// <summary>
    /// Which review prompt is due, from the launch count. None, the default, prompts nothing.
    /// </summary>
    public enum FeedbackState { None, FirstReview, SecondReview, ThirdReview, FourthReview, FIFTHReview }
}
