/*
 * Pairs a title with body text for display. Three constructors resolve localization keys from
 * help, FAQ or agreement rows, and the string constructor stores its arguments exactly as given.
 */
using legend.battle.logic;
using g.txt;

public class HelpContentData
{
    string m_Title;
    string m_Text;

    public HelpContentData(TXTFactory.TXThelp_content txtContent)
    {
        // Keys are resolved once, here, so a later change of language does not update this object.
        m_Title = LocalizationManager.GetInstance().GetString(txtContent.title);
        m_Text = LocalizationManager.GetInstance().GetString(txtContent.text);
    }

	public HelpContentData(TXTFactory.TXTfaq_content txtContent)
	{
		m_Title = LocalizationManager.GetInstance().GetString(txtContent.title);
		m_Text = LocalizationManager.GetInstance().GetString(txtContent.text);
	}

	public HelpContentData(TXTFactory.TXTagreement txtContent)
	{
		m_Title = LocalizationManager.GetInstance().GetString(txtContent.title);
		m_Text = LocalizationManager.GetInstance().GetString(txtContent.text);
	}

	public HelpContentData(string title, string text)
	{
		m_Title = title;
		m_Text = text;
	}

    public string title
    {
       	get{return m_Title;}
    }

    public string text
    {
      	get{return m_Text;} 
    }
}
