/*
 * Builds a help or FAQ category: a localized title and the content entries whose category_id
 * matches the category's id. Each constructor scans its whole content table, so entries follow
 * that dictionary's enumeration order, and a category with no matches gets an empty list.
 */
using System.Collections.Generic;
using legend.battle.logic;
using g.txt;

public class HelpCategoryData
{
    string m_Title;
    List<HelpContentData> m_ContentList;

    public HelpCategoryData(TXTFactory.TXThelp_category txtCategory)
    {
        m_Title = LocalizationManager.GetInstance().GetString(txtCategory.text);
        m_ContentList = new List<HelpContentData>();
        // Walks every entry of the content table on each construction, so the cost grows with the
        // table size.
        Dictionary<int, TXTFactory.TXThelp_content>.Enumerator contents = ContentReader.GetInstance().GetEnumerator();
        while (contents.MoveNext())
        {
            KeyValuePair<int, TXTFactory.TXThelp_content> pair = contents.Current;
            if (pair.Value.category_id == txtCategory.id)
            {
                m_ContentList.Add(new HelpContentData(pair.Value));
            }
        }
    }

	public HelpCategoryData(TXTFactory.TXTfaq_category txtCategory)
	{
		m_Title = LocalizationManager.GetInstance().GetString(txtCategory.text);
		m_ContentList = new List<HelpContentData>();
		// Same scan as the help constructor, run over the FAQ content table instead.
		Dictionary<int, TXTFactory.TXTfaq_content>.Enumerator contents = FaqContentReader.GetInstance().GetEnumerator();
		while (contents.MoveNext())
		{
			KeyValuePair<int, TXTFactory.TXTfaq_content> pair = contents.Current;
			if (pair.Value.category_id == txtCategory.id)
			{
				m_ContentList.Add(new HelpContentData(pair.Value));
			}
		}
	}

    public string title
    {
        get
        {
            return m_Title;
        }
    }

    public List<HelpContentData> contentList
    {
        get
        {
            return m_ContentList;
        }
    }

}
