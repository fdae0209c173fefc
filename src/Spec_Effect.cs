/*
 * Holds one effect record: a monster ID, an actor state, a type, an X/Y pair and a prefab name,
 * all reset to zero or empty by InitData.
 */
using UnityEngine;

public class Spec_Effect
{
    public int nMonsterID;  
    public int nActorState; 
    public int nType;       
    public int nX; 
    public int nY; 
    public string strPrefabName;         
    
    public Spec_Effect()
    {
        InitData();
    }

    public void InitData()
    {
        nMonsterID = 0;
        nActorState = 0;
        nType = 0;
        nX = 0;
        nY = 0;
        strPrefabName = string.Empty;
    }
}
