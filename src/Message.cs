/// <summary>
/// A named message with an optional body; the name is fixed once built.
/// </summary>
public class Message : IMessage
{
    public Message(string name, object body = null)
    {
        Name = name;
        Body = body;
    }

    public string Name { get; private set; }
    public object Body { get; set; }
}
