/*
 * Wraps the lock-scene prefab data for its manager. Init stores the data and wires the jump
 * button, which ends the story clip through StoryMovieClipManage and then hides itself.
 * Lock-object clicks do nothing until AddClickEvent sets a callback; the first click after that
 * runs it and then destroys the object's UIEventListener, so later clicks are ignored.
 */
using UnityEngine;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;

public class LockSceneWindow : UIWindow {
	public LockSceneWindowData _windowData;
	public System.Action _lockSceneClickCallBack;

	public void Init(LockSceneWindowData windowData)
	{
		_windowData = windowData;
		base.Init();

        if (_windowData.jumpBtn != null)
        {
            UIEventListener.Get(_windowData.jumpBtn).onClick = JumpBtn;
        }
	}

    private void JumpBtn(GameObject go)
    {
        StoryMovieClipManage.GetInstance().OverLoad();
        _windowData.jumpBtn.gameObject.SetActive(false);
    }

	public void setLockSceneObjectAlpha(float alpha)
	{
		_windowData.lockSceneObject.GetComponent<UISprite>().alpha = alpha;
	}

	public void AddClickEvent(System.Action lockScreenCallBack)
	{
		_lockSceneClickCallBack = lockScreenCallBack;
		UIEventListener.Get(_windowData.lockSceneObject).onClick = OnClickLockScene;
	}

	private void OnClickLockScene (GameObject go)
	{
		if (_lockSceneClickCallBack != null)
		{
			_lockSceneClickCallBack.Invoke();
			if (_windowData != null && _windowData.lockSceneObject)
			{
				GameObject.Destroy(_windowData.lockSceneObject.GetComponent<UIEventListener>());
			}
		}
	}

	public override void Close (bool byuser)
	{
		base.Close(byuser);
	}
}
