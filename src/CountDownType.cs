/// <summary>How a CountDownTimer counts: invertedOrder counts down to its end time.</summary>
public enum CountDownType
{
    invertedOrder,
}
