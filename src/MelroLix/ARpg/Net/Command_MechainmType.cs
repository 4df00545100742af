/*
 * Mechanism state change from message 27005: the mechanism id and its invincible flag.
 */
namespace MelroLix.ARpg.Net
{
    //机关-装态改变
    public class Command_MechainmType : CommandSys {
        public int mechId;
        public bool isInvincible;
    }
}
