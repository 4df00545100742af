/*
 * Gives named integer state codes, numbered without gaps from Idle at 0 up to BloodMatStateType at
 * 10.
 */
namespace MelroLix.ARpg.Game
{
    public class StateType
    {
        public const int Idle = 0;
        public const int Run = 1;
        public const int AttackSample = 2;
        public const int AttackSkill1 = 3;
        public const int AttackSkill2 = 4;
        public const int AttackSkill3 = 5;
        public const int AttackSkill4 = 6;
        public const int Dying = 7;
        public const int Die = 8;
        public const int AttackBreack = 9;
        //阿修罗血系Mat材质状态
        public const int BloodMatStateType = 10;
    }	
}
