using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One opponent row of the FengYunBang window, with the opponent's info cached for the 3D
    /// model and the challenge.
    /// </summary>
    public class FengYunBangPlayerData : MonoBehaviour
    {
        public UISprite bgSpt;
        public UISprite playerPicSpt;
        public UILabel playerNameLbl;
        public UILabel battleCapacityLbl;
        public UILabel rankingLbl;

        public int cachedRoleId;
        public string cachedRoleName;
        public byte cachedOccupationId;
        public int cachedRoleRank;
        public int cachedRoleBattleCapacity;
        public int cachedShapeOfWeaponId;
        public int cachedShapeOfHeadId;
        public int cachedShapeOfClothesId;
        public int cachedShapeOfTrousersId;
        public int cachedMountModeId;
        public int cachedWingModeId;
    }
}
