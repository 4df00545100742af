namespace MelroLix.ARpg.Game
{
    //通用回调事件
    public delegate void OnCloseEvent();

}
