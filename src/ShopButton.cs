/*
 * Holder for one shop entry's UI pieces, driven by ShopUIController.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FitIt2D
{
    public class ShopButton : MonoBehaviour
    {
        public Button buyButton;
        public Image displayImage;
        public Text dislayText;
        //Cái hình đồng xu
        public Image coinImg;
    }
}
