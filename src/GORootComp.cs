/*
 * Unity component that owns a GORoot rooted at its own GameObject plus a SpiritInfo slot; goRoot
 * stays null until Initialize runs.
 */
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Engine;

public class GORootComp:MonoBehaviour
{

	GORoot m_agoRoot;
    public GORoot goRoot
	{
		get { return m_agoRoot; }
	}


    public SpiritInfo Data
   {
        set { _data = value; }
        get { return _data; }
    }
    SpiritInfo _data;

    public void Initialize()
    {
		m_agoRoot = new GORoot();
		m_agoRoot.root = gameObject;
		_data = null;
    }	
}
