using System;
using System.Net.Sockets;
using System.Collections.Generic;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Config;

namespace MelroLix.ARpg.Net
{
    // 注册码回复
	public class Command_RoleEnterGameZhuCeMa : CommandSys
	{
        /// <summary>
        /// Set only by reply 118. Reply 116 leaves it at 0.
        /// </summary>
        public int isOk;
	}

    // 进入游戏回复
    public class Command_RoleEnterGameBack : CommandSys
    {
        public int state;
        public int ecode;
        /// <summary>
        /// Filled only when state is 1. For any other state it stays 0.
        /// </summary>
        public int line;
    }

    // 玩家验证账号回复
    public class Command_LoginAccountBack : CommandSys
    {
        /// <summary>
        /// The remaining fields are filled in the order they are read in Recevie10002.
        /// </summary>
        public byte state;
        protected string accountId;
        protected byte isLimit;
        protected string loginAuth;
        protected string loginSign;
        protected int serverId;
        protected string yunyingId;
        protected int roleNum;
        protected int isHeFu;
        protected string _nickName;
        protected double currentTime;
        protected string playerCode;
        protected byte _isLoginA;

        // Properties
        public byte IsLoginA { get { return _isLoginA; } set { _isLoginA = value; } }
        public string AccountId
        {
            // Return the value stored in a field.
            get
            {
                return this.accountId;
            }
            // Store the value in the field.
            set
            {
                this.accountId = value;
            }
        }
        public byte IsLimit
        {
            // Return the value stored in a field.
            get
            {
                return this.isLimit;
            }
            // Store the value in the field.
            set
            {
                this.isLimit = value;
            }
        }
        public string LoginAuth
        {
            // Return the value stored in a field.
            get
            {
                return this.loginAuth;
            }
            // Store the value in the field.
            set
            {
                this.loginAuth = value;
            }
        }
        public string LoginSign
        {
            // Return the value stored in a field.
            get
            {
                return this.loginSign;
            }
            // Store the value in the field.
            set
            {
                this.loginSign = value;
            }
        }
        public int ServerId
        {
            // Return the value stored in a field.
            get
            {
                return this.serverId;
            }
            // Store the value in the field.
            set
            {
                this.serverId = value;
            }
        }
        public string YunyingId
        {
            // Return the value stored in a field.
            get
            {
                return this.yunyingId;
            }
            // Store the value in the field.
            set
            {
                this.yunyingId = value;
            }
        }
        public int RoleNum
        {
            // Return the value stored in a field.
            get
            {
                return this.roleNum;
            }
            // Store the value in the field.
            set
            {
                this.roleNum = value;
            }
        }

        public int IsHeFu
        {
            // Return the value stored in a field.
            get
            {
                return this.isHeFu;
            }
            // Store the value in the field.
            set
            {
                this.isHeFu = value;
            }
        }
        public string nickName
        {
            set
            {
                _nickName = value;
            }
            get
            {
                return _nickName;
            }
        }
        public double CurrentTime
        {
            // Return the value stored in a field.
            get
            {
                return this.currentTime;
            }
            // Store the value in the field.
            set
            {
                this.currentTime = value;
            }
        }
        public string PlayerCode
        {
            // Return the value stored in a field.
            get
            {
                return this.playerCode;
            }
            // Store the value in the field.
            set
            {
                this.playerCode = value;
                ConstantConfig.STR_PLAYER_CODE = this.playerCode;//发布
            }
        }
    }

    //角色场景信息回复
    public class Command_RoleSceneInfoBack : CommandSys
    {
        public byte isFirst;
        public int sceneId;
        public int positionX;
        public int positionY;
    }
    public class Command_GetHeroData : CommandSys
    {
        public const int CommandID = 10022;
        public SpiritInfo Data;
   
        /// <summary>
        /// This command never times out, however long hero data takes to arrive.
        /// </summary>
        public override Boolean bTimeOut()
        {
            return false;
        }

    }
    public class Cammand_GAME_LOGIN_KEY : CommandSys
    {
        public string strLogin;

   
    }
    

    //登陆是否成功
    public class Cammand_LoginSucceed : CommandSys
    {
        public byte bSucceed;
    }
    //Down机时间
    public class Cammand_SeverDownTime : CommandSys
    {
        public long lTime;
    }
    public class Command_InitSpriteAttribute : CommandSys
    {

        public byte type;
        public int id;
        
        /// <summary>
        /// The list is created here so the reader can add to it without a null check.
        /// </summary>
        public List<_Sprite_Attribute> Attributelist = new List<_Sprite_Attribute>();

    }

    //vip基础信息
    public class Command_Vip_BaseInfo_110001 : CommandSys
    {
        public short level;//当前级别
        public int curExp;//当前经验
        /// <summary>
        /// Read as a byte, so at most 255 levels. Both arrays below have exactly this length.
        /// </summary>
        public byte levelNum;//vip级别种类数量
        public bool[] vipReward;
        public bool[] vipBuy;
    }

    public class Command_ReceiveChat : CommandSys
    {
        public ChatInfo chatInfo;
    }
}
