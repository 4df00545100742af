using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A story movie trigger of the scene: when the player walks into it, the movie is played once.
    /// </summary>
    public class ShowMovie : MonoBehaviour
    {
        public string movieName;

        void OnTriggerEnter(Collider other)
        {
            HumanPawn self = ActorsManager.Instance.SelfPawn;
            if (self == null || self.ActorModule == null || other.gameObject != self.ActorModule.GetGameObject())
            {
                return;
            }
            if (StoryMovieClipManage.GetInstance().isShow && StoryMovieClipManage.GetInstance().isShowMovieClip(movieName, false))
            {
                StoryMovieClipManage.GetInstance().ShowMovie(movieName, true, true);
            }
        }
    }
}
