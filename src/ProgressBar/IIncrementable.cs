namespace ProgressBar
{
    /// <summary>
    /// A progress bar whose value can be raised by an amount.
    /// </summary>
    public interface IIncrementable
    {
        void IncrementValue(float inc);
    }
}
