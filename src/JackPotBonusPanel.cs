/*
 * Plays the jackpot celebration pane. It starts the jackpot music, then spins eight digit reels to
 * the digits of TigerGameLogic.winJackPotGolds. It plays a coin sound after 4 s and pops itself
 * after 12 s. OnDestroy stops the music.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JackPotBonusPanel : UIDialog {

    public NumColScroll[] numSlotScrolls;
	// Use this for initialization
	void Start () {
        float cooldown = 1;
        float stopdelay = .5f;
        SoundKit.instance.playBackgroundMusic(Resources.Load("sound/jackpotbgm") as AudioClip, 0.7f, true);
        Debug.Log("TigerGameLogic.winJackPotGolds" + TigerGameLogic.winJackPotGolds);
        // The amount is padded to eight digits: its digits are reversed, written over eight zeros
        // from the low end, then reversed back, so 1234 becomes 0,0,0,0,1,2,3,4. More than eight
        // digits overrun the list, and a minus sign fails int.Parse.
        char[] charArray = TigerGameLogic.winJackPotGolds.ToString().ToCharArray();
        
        
        
        System.Array.Reverse(charArray);
        List<int> nums = new List<int>();
        nums.Add(0);
        nums.Add(0);
        nums.Add(0);
        nums.Add(0);
        nums.Add(0);
        nums.Add(0);
        nums.Add(0);
        nums.Add(0);
        for (int i = 0; i < charArray.Length; i++)
        {
            nums[i] = int.Parse(charArray[i].ToString());

        }
        nums.Reverse();

        for (int i = 0; i < nums.Count; i++)
        {
            // Multiplication binds first, so the third argument is cooldown*8 - i + 0.5: 8.5 for
            // reel 0 down to 1.5 for reel 7. numSlotScrolls needs at least eight entries.
            numSlotScrolls[i].StartSpin(nums[i], OnScrollFinish, cooldown * nums.Count - i + stopdelay);
        }
        StartCoroutine(playCoinSound());
        StartCoroutine(DestoryDelay());
    }

    void OnDestroy()
    {
        // Any exception from stopping the music is swallowed, so teardown continues.
        try
        {
            SoundKit.instance.StopBackGroundMusic();
        }
        catch (System.Exception)
        {

        }
    }
    private void OnScrollFinish()
    {
      
    }

    IEnumerator playCoinSound()
    {

        yield return new WaitForSeconds(4);
        SoundKit.instance.playOneShot(Resources.Load("sound/jackpotcoin") as AudioClip, 1f);
        
    }

    IEnumerator DestoryDelay()
    {

        yield return new WaitForSeconds(12);
        UIManager.instance.PopPane(false);
    }

}
