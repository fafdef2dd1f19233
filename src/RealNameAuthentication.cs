/*
 * Validates a real-name form: each input field stores its text when editing ends, and the button
 * runs Submission, which checks both values and writes the outcome to yesInfo. The ID must pass
 * CheckIDCard18: 18 characters, a known two-digit prefix, a real birth date and a weighted mod-11
 * check character. The name must consist only of CJK ideographs. The size field is shared by
 * CheckStrings, which counts into it, and Submission, which resets it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RealNameAuthentication : MonoBehaviour
{
    public InputField Names;
    public InputField Ids;
    public Button but;

    public GameObject Yes_plane;
    public Text yesInfo;
    /// <summary>
    /// Hold the last text committed by onEndEdit. They stay null until the user finishes editing a
    /// field, and both checks treat null as a failure.
    /// </summary>
    string _id;
    string _name;
    int size;
    void Start()
    {
        Ids.onEndEdit.AddListener(OnID);
        Names.onEndEdit.AddListener(OnName);
        but.onClick.AddListener(() => { Submission(); });
    }

    private void Update()
    {

    }
    public void Submission()
    {
        Yes_plane.SetActive(true);
        // The && short-circuits, so CheckStrings and its write to size only run when the ID has
        // already passed.
        if (CheckIDCard18(_id) && CheckStrings(_name) == true)
        {

            Yes_plane.SetActive(true);
            yesInfo.text = "认证成功";
            print("认证成功");
            size = 0;

        }
        else
        {
            yesInfo.text = "认证失败，输入\n有问题";
            print("失败，输入有问题");

        }

    }
    public void OnID(string id)
    {
        _id = id;
    }
    public void OnName(string name)
    {
        _name = name;
    }
    /// <summary>
    /// Returns false for null or for any length other than 18. The first 17 characters must parse
    /// as a number of at least 10^16, so a leading zero fails. The whole string must also parse
    /// once x or X becomes 0, which lets only digits and a final x through.
    /// </summary>
    static bool CheckIDCard18(string Id)
    {
        long n = 0;
        if (Id == null)
        {
            return false;
        }
        if (Id.Length == 18)
        {
            if (long.TryParse(Id.Remove(17), out n) == false || n < Math.Pow(10, 16) || long.TryParse(Id.Replace('x', '0').Replace('X', '0'), out n) == false)
            {
                return false;
            }
            string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
            // The first two characters must appear somewhere in the x-separated code list.
            if (address.IndexOf(Id.Remove(2)) == -1)
            {
                return false;
            }
            // Inserting at 6 before 4 keeps the second index valid: 19900101 becomes 199001-01,
            // then 1990-01-01, which TryParse must accept as an existing date.
            string birth = Id.Substring(6, 8).Insert(6, "-").Insert(4, "-");
            DateTime time = new DateTime();
            if (DateTime.TryParse(birth, out time) == false)
            {
                return false;
            }
            string[] arrVarifyCode = ("1,0,x,9,8,7,6,5,4,3,2").Split(',');
            string[] Wi = ("7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2").Split(',');
            char[] Ai = Id.Remove(17).ToCharArray();
            int sum = 0;

            // Each of the first 17 digits is multiplied by its weight in Wi and added to sum.
            for (int i = 0; i < 17; i++)
            {
                sum += int.Parse(Wi[i]) * int.Parse(Ai[i].ToString());
            }
            int y = -1;
            // The remainder, 0 to 10, indexes arrVarifyCode: remainder 0 expects 1 and remainder 2
            // expects x. The last character is lowered first, so X also matches.
            Math.DivRem(sum, 11, out y);
            if (arrVarifyCode[y] != Id.Substring(17, 1).ToLower())
            {
                return false;
            }
            return true;
        }
        return false;
    }


    /// <summary>
    /// True only when every character falls in the CJK range below. Any Latin letter, digit or
    /// space makes it false, and so does an empty name.
    /// </summary>
    public bool CheckStrings(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return false;
        }
        // Resetting here stops counts from an earlier call carrying over. The name passes only if
        // every character was counted.
        size = 0;
        char[] chat = str.ToCharArray();
        for (int i = 0; i < chat.Length; i++)
        {
            if (IsChinese(chat[i]))
                size += 1;
        }
        if (size == chat.Length)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool IsChinese(char c)

    {

        return c >= 0x4E00 && c <= 0x9FA5;

    }
}
