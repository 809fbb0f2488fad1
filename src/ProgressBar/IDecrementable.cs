namespace ProgressBar
{
    /// <summary>
    /// A progress bar whose value can be lowered by an amount.
    /// </summary>
    public interface IDecrementable
    {
        void DecrementValue(float dec);
    }
}
