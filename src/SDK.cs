/*
 * Declares four native entry points bound with "__Internal", the form used for statically linked
 * plugins such as on iOS. The public wrappers have empty bodies and return without calling them.
 */
using UnityEngine;
using System.Runtime.InteropServices;

using LitJson;

public class SDK{
    [DllImport("__Internal")]
    private static extern void _PressMoreGame();

     [DllImport("__Internal")]
    private static extern void _ShowInterstitial();

    [DllImport("__Internal")]
    private static extern void _ShowMoGoAD();

    [DllImport("__Internal")]
    private static extern void _HideMoGoAD();

	public static void PressMoreGame()
    {
    }

    public static void ShowInterstitial()
    {
    }

    public static void ShowMoGoAD()
    {
    }

    

    public static void HideMoGoAD()
    {
    }
}
