/*
 * Declares two parameterless delegate types, Clear and ScheduleHandler, that return nothing.
 */
namespace Handlers
{
    public delegate void Clear();
    public delegate void ScheduleHandler();
}
