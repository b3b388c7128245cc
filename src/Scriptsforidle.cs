/*
 * Tracks one timed status on either the player or a CharacterUI and removes it when its time runs
 * out. getinfor or getinformonster stores the duration and name, adds the name to the target's
 * idlelist, posts a message and starts the timer. Update then calls destroyself every frame, which
 * after cd seconds removes the name, posts a recovery message and destroys this GameObject.
 * targetmode records the target to clean up: 1 for the player, 0 for the monster.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scriptsforidle : MonoBehaviour
{
    /// <summary>
    /// Until one of the getinfor methods sets this, destroyself does nothing.
    /// </summary>
    private bool begandestroy;
    private float time;
    private int cd;
    private string getname;
    private int targetmode;
    private CharacterUI monsterit;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        destroyself(cd);
       
    }
    public void getinfor(int CD, string GETname)
    { 
        
        cd = CD;
        getname = GETname;
        begandestroy = true;
        addstring(getname);
        targetmode = 1;




    }
    /// <summary>
    /// monsterit must be assigned before addstringformonster runs, because that method reads the
    /// monster's idlelist and name.
    /// </summary>
    public void getinformonster(int CD, string GETname,CharacterUI monster)
    {

        cd = CD;
        getname = GETname;
        begandestroy = true;
        monsterit = monster;
        addstringformonster(getname);
        targetmode = 0;




    }
    public void addstring(string stringidle)
    {

        Player.Instance.idlelist.Add(stringidle);
        clickmanager.Instance.talkfunction("你陷入了"+getname+"!","red");

    }
    private void removestring(string stringidle)
    {
        Player.Instance.idlelist.Remove(stringidle);
        clickmanager.Instance.talkfunction("你从" + getname + "中恢复!", "yellow");
       

    }
    public void addstringformonster(string stringidle)
    {
        
        monsterit.idlelist.Add(stringidle);
        clickmanager.Instance.talkfunction(monsterit.characterget.Name + "陷入了" + getname + "!", "red");

    }
    private void removestringformonster(string stringidle)
    {
        monsterit.idlelist.Remove(stringidle);
        clickmanager.Instance.talkfunction(monsterit.characterget.Name + "从" + getname + "中恢复!", "yellow");


    }
    public void destroyself(int cd)
    {

        if (begandestroy)
        {
            time += Time.deltaTime;
            // cd is whole seconds compared against accumulated float time. A cd of 3 ends on the
            // first frame where time reaches 3, and a cd of 0 ends on the first frame after setup.
            if (time >= cd)
            {
                if (targetmode == 1)
                {
                    removestring(getname);
                }
                else
                {
                    removestringformonster(getname);
                }
                Destroy(this.gameObject);
            }
        }
    }
}
