/*
 * Carries a notification as a fixed name plus an optional body and type, which can still be
 * changed after construction. The shorter constructors chain to the three-argument one and pass
 * null for whatever is left out.
 */
using System;

public class Message:IMessage{
    private string m_name;
    private string m_type;
    private object m_body;

    public Message(string name)
        : this(name, null, null)
    {

    }

    public Message(string name, object body)
        : this(name, body, null)
    {

    }

    public Message(string name, object body, string type)
    {
        m_name = name;
        m_body = body;
        m_type = type;
    }

    public  override string ToString()
    {
        string tempMsg = "Notification Name: " + Name;

        // A null body or type is printed as the word null, so a message built from only a name
        // still formats without throwing.
        tempMsg = tempMsg + "\nBody:" + (Body == null?"null":Body.ToString());
        tempMsg = tempMsg + "\nType:" + (Type == null ? "null" : Type);

        return tempMsg;
    }

    public   virtual string Name
    {   
            get{ return m_name;}
    }

    public  virtual  object Body
    {
        get
        {
            return m_body;
        }

        set
        {
             m_body = value;
        }
    }

    public virtual string Type
    {
       get
       {
           return m_type;
       }
       set
       {
             m_type = value;
       }
    }
}
