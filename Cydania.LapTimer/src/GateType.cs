/*
 * Names the roles a gate can take within a run.
 */
namespace Cydania.LapTimer
{
    public enum GateType
    {
        Start, Finish, StartFinish, Split
    }
}
