/*
 * Offers to teleport the player for diamonds when they lack a transport item. The cost is product
 * 72's price times a fixed count of one. Confirming queues a scene-transfer command flagged to use
 * an item and auto-purchase, then plays a sound. Declining does nothing.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Lib;
using ZLib;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;

public class Dialog {

    public static void ShowPurchaseDiamondToTransDialog(int mapId, int x, int y, object param, WindowSoundSource defaultSource, object myData) {
        int count = 1;
        ProductInfo payItemData = ResourcesManager.GetInst().GetProductInfoByProductId(72);
        // With count fixed at 1, the cost equals the product price, e.g. price 20 gives a prompt
        // showing 20.
        int costDiamond = payItemData.productPrice * count;
        ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("传送"), StringUtil.GetText("您没有足够的传送符，是否花费{0}晶钻直接传送？", costDiamond), (isOk, data) =>
        {
            if (isOk)
            {
                // myData must be non-null and its text must parse as an integer; a value of 1 also
                // marks a field fight as starting before the transfer.
                if(int.Parse(myData.ToString()) == 1)
                {
                    FieldFightWindowManager.GetInstance().IsStartFieldFight = true;
                }
                // Map id and coordinates are narrowed to short, so values outside the short range
                // wrap.
                OnTransScene transCommd = TEngineFactory.CreateCommand(CommandType.eCmdType_TransSence) as OnTransScene;
                transCommd.m_sMapId = (short)mapId;
                transCommd.m_sPosX = (short)x;
                transCommd.m_sPosY = (short)y; 
                transCommd.useItem = true;
                transCommd.isAutoPurchase = true;
                CommandManager.GetIns().VQueueCommand(transCommd);
                SoundManager.Play(205, defaultSource, true);
            }
        },null,param);
    }
}
