using UnityEngine;
using UnityEngine.UI;

public class Version_Mangaer : MonoBehaviour
{
    public Text VersionText;
    public Text CopyrightText;
    public Text PrivacyPolicyText;

    string vestionStr = "Developed By: Northwind Studio \nVersion: ";
    string copyrightStr = "Copyright © Northwind Studio,\n2018 All rights reserved.";
    string PrivacyStr = "Privacy Policy";

    private void Start()
    {
        VersionText.text = vestionStr + Application.version;

        CopyrightText.text = copyrightStr;

        PrivacyPolicyText.text = PrivacyStr;
    }
    public void OpenUrl()
    {
        // Opens the fixed privacy policy page outside the game through Application.OpenURL.
        Application.OpenURL("https://www.northwind.example/privacy-policy");
    }
}
