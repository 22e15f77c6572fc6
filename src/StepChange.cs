/// <summary>
/// Load and play steps, numbered from 2; no member has the value 0.
/// </summary>
public enum StepChange
{
    loadGameBegin = 2,
    loadGameSuccess = 3,
    enterHall = 4,
    enterRoom = 5,
    beginPlay = 6,
    endPlay = 7,
}
