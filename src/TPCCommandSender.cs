/*
 * Turns a command type and amount into a command object, reusing one stored instance per type
 * instead of allocating. CreateCommand overwrites that instance's value with the amount clamped to
 * -1..1 and returns it, so each type has a single shared object.
 */
using UnityEngine;

public class TPCCommandSender {
    private TPCCommand forwardCommand;
    private TPCCommand  upCommand;
    private TPCCommand strafeCommand;
    private TPCCommand   turnCommand;
    private TPCCommand  jumpCommand;


    /// <summary>
    /// Creates five reusable commands, one per type except hit, each starting at zero.
    /// </summary>
    public TPCCommandSender()
    {
        forwardCommand = new TPCCommand(TPCCommandType.forward, 0);
        upCommand      = new TPCCommand(TPCCommandType.up,      0);
        strafeCommand  = new TPCCommand(TPCCommandType.strafe, 0);
        turnCommand    = new TPCCommand(TPCCommandType.turn,   0);
        jumpCommand    = new TPCCommand(TPCCommandType.jump,   0);
    }

    public TPCCommand CreateCommand(TPCCommandType type, float value)
    {
        // Stays null for hit and any unlisted type, so callers must check for null.
        TPCCommand command = null;
        switch(type)
        {
          case TPCCommandType.forward    : command = forwardCommand;  break;
          case TPCCommandType.turn       : command = turnCommand;     break;
          case TPCCommandType.up         : command = upCommand;       break;
          case TPCCommandType.strafe     : command = strafeCommand;   break;
          case TPCCommandType.hit        : break;
          case TPCCommandType.jump       : command = jumpCommand;     break;
        }

        if (command != null)
            command.value = Mathf.Clamp(value, -1, 1);
        return command;
    }
}
