namespace Shared.Helpers
{
    /// <summary>
    /// Which review prompt is due, from the launch count.
    /// </summary>
    public enum FeedbackState { FirstReview, SecondReview, ThirdReview, FourthReview, FIFTHReview }
}
