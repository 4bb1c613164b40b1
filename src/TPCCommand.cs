/// <summary>
/// Holds one command kind and its float amount; both fields stay writable.
/// </summary>
public class TPCCommand
{
    public TPCCommandType type;
    public float     value;

    public TPCCommand(TPCCommandType type, float value)
    {
        this.type = type;
        this.value = value;
    }
}
