/*
 * Banner cell view that loads the poster image from the banner's URL and name when an image getter
 * is assigned.
 */
using UnityEngine;


using Libra.Unity.UI;
using Drarador.Unity.UI;



public class ComBannerView : ComIcon
{

    [SerializeField]

    RawImageGetter m_ImgPosterGetter;



    public void SetContent(BannerData data)

    {

        if (m_ImgPosterGetter != null)

        {

            m_ImgPosterGetter.LoadImage(data.posterUrl, data.posterName, string.Empty);

        }

    }

}
