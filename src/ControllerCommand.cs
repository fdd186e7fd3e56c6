/// <summary>
/// Command base class whose Execute does nothing until a subclass overrides it.
/// </summary>
public class ControllerCommand:ICommand{
    public ControllerCommand()
    {
    }

    public virtual void Execute(IMessage message) { 

    }
}
