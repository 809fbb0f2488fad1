/// <summary>
/// An effect of the weekend on money, business and pleasure (Turn.useWeekendItem).
/// </summary>
public class WeekendItem
{
    public double value;
    public int businessGain;
    public int pleasureGain;
}
