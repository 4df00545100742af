/*
 * Holds the GameObject hierarchy of one character: a root, plus body, weapon, mount, wing, fire
 * and bound-effect containers with their control children, animations and key transforms. Each Add
 * method adopts a supplied object, usually parents it under root, resets its local transform and
 * finds named children such as "bodyctrl", "bone_hud", "hud", "bone_wing" and "bone_rider" through
 * TTools.GetChildByName. The Remove methods destroy the containers they own, or only drop the
 * references, and null the cached fields. root must be set before any Add method that parents
 * under it. ProcessMount relies on mountPointTrm, which AddMount fills and RemoveMount clears.
 */
using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    public class GORoot
    {
        public bool isPhoto = false;
        public GameObject root;
        public GameObject fireTargetGO;

        public GameObject bodyContainer;
        public GameObject bodyctrl;

        public GameObject weaponContainer;

        public GameObject mountContainer;
        public GameObject mountctrl;

        public GameObject wingContainer;
        public GameObject wingctrl;

        public GameObject fireContainer;
        public GameObject firectrl;

        public GameObject bindEffContainer;

        public Animation bodyAnimation;
        public Animation mountAnimation;
        public Animation wingAnimation;

        public Transform bodyContainerTrm;
        public Transform mountPointTrm;
        public Transform hudTrm;
        public Transform fireTrm;
        public Transform fireTargetTrm;
        public int oldLayer = 15;   //默认15层：nonplayer

        #region mount

        /// <summary>
        /// With both a body and a rider bone, moves bodyctrl's world position onto the bone. With a
        /// body but no mount, resets bodyctrl to the container's origin with identity rotation and
        /// scale. With no body container it does nothing.
        /// </summary>
        public void ProcessMount()
        {
            if (bodyctrl == null)
            {
                return;
            }

            if (bodyContainerTrm != null && mountPointTrm != null)
            {
                bodyctrl.transform.position = mountPointTrm.position;
            }

            if (bodyContainerTrm != null && mountPointTrm == null)
            {
                bodyctrl.transform.localPosition = Vector3.zero;
                bodyctrl.transform.localRotation = Quaternion.identity;
                bodyctrl.transform.localScale = Vector3.one;
            }
        }


        #endregion

        #region body

        /// <summary>
        /// Prefers "bone_hud", then "hud", and finally falls back to the body container itself, so
        /// hudTrm is non-null whenever a body is attached.
        /// </summary>
        private void SetHudTrm()
        {
            if (bodyContainerTrm == null)
            {
                return;
            }

            hudTrm = TTools.GetChildByName(bodyContainerTrm, "bone_hud");
            if (hudTrm == null)
            {
                hudTrm = TTools.GetChildByName(bodyContainerTrm, "hud");
            }
            if (hudTrm == null)
            {
                hudTrm = bodyContainerTrm;
            }
        }

        /// <summary>
        /// Same lookup under root, but without a fallback, so hudTrm can end up null.
        /// </summary>
        public void SetHudTrmForBlankSprite()
        {
            hudTrm = TTools.GetChildByName(root.transform, "bone_hud");
            if (hudTrm == null)
            {
                hudTrm = TTools.GetChildByName(root.transform, "hud");
            }
        }

        public void SetSimpleHudTrm(Transform trm)
        {
            hudTrm = TTools.GetChildByName(trm, "bone_hud");
            if (hudTrm == null)
            {
                hudTrm = TTools.GetChildByName(trm, "hud");
            }

        }

        /// <summary>
        /// hudTrm must be set before this is called, because its local position plus
        /// FireComp.FireOffsetPosi becomes the target's local position under root.
        /// </summary>
        void AddFireTarget()
        {
            fireTargetGO = new GameObject();
            fireTargetGO.name = "fireTarget";
            fireTargetTrm = fireTargetGO.transform;
            fireTargetTrm.parent = root.transform;
            //设置开火特效的局部坐标
            fireTargetTrm.localPosition = hudTrm.localPosition + FireComp.FireOffsetPosi;
        }

        /// <summary>
        /// Destroys the fire target object and clears both references to it.
        /// </summary>
        void RemoveFrieTarget()
        {
            if (fireTargetGO != null)
            {
                GameObject.Destroy(fireTargetGO);
                fireTargetGO = null;
            }
            fireTargetTrm = null;
        }

        /// <summary>
        /// Unlike AddBody, this does not check p_go for null, keeps bodyctrl's own local position,
        /// caches no animation and applies the simple model colour. Without a "bodyctrl" child it
        /// returns false before SetHudTrm runs, so hudTrm keeps its previous value.
        /// </summary>
        public bool AddSimpleBody(GameObject p_go)
        {
            bodyContainer = p_go;
            bodyContainer.SetActive(true);
            bodyContainerTrm = bodyContainer.transform;
            bodyContainerTrm.parent = root.transform;
            bodyContainerTrm.localEulerAngles = Vector3.zero;
            bodyContainerTrm.localPosition = Vector3.zero;
            bodyContainerTrm.localScale = Vector3.one;
            Transform bodyctrlOri = TTools.GetChildByName(bodyContainer.transform, "bodyctrl");
            if (bodyctrlOri == null)
            {
                return false;
            }
            bodyctrl = bodyctrlOri.gameObject;
            SetHudTrm();
            TTools.SetSimpleModelColor(bodyctrl.transform);
            return true;
        }

        /// <summary>
        /// Returns false for a null object or a missing "bodyctrl" child. In the second case the
        /// container stays attached and the HUD transform is still resolved.
        /// </summary>
        public bool AddBody(GameObject p_go)
        {
            if (p_go == null)
            {
                return false;
            }
            bodyContainer = p_go;
            bodyContainer.SetActive(true);

            bodyContainerTrm = bodyContainer.transform;
            bodyContainerTrm.parent = root.transform;
            bodyContainerTrm.localEulerAngles = Vector3.zero;
            bodyContainerTrm.localPosition = Vector3.zero;
            bodyContainerTrm.localScale = Vector3.one;
            Transform bodyctrlOri = TTools.GetChildByName(bodyContainerTrm, "bodyctrl");
            if (bodyctrlOri == null)
            {
                SetHudTrm();
                return false;
            }
            bodyctrl = bodyctrlOri.gameObject;
            bodyctrl.transform.localPosition = Vector3.zero;
            bodyAnimation = bodyctrl.animation;
            SetHudTrm();
            return true;
        }

        /// <summary>
        /// Only drops references: the body container is not destroyed here, although the fire
        /// target is.
        /// </summary>
        public void RemoveBody()
        {
            bodyContainer = null;
            bodyAnimation = null;
            bodyctrl = null;
            hudTrm = null;
            bodyContainerTrm = null;
            RemoveFrieTarget();
        }

        /// <summary>
        /// Does nothing without a root or an object. Only the local scale is reset, so the weapon
        /// keeps its own local position and rotation.
        /// </summary>
        public void AddWeapon(GameObject p_go)
        {
            if (root == null || p_go == null)
            {
                return;
            }
            weaponContainer = p_go;
            weaponContainer.name = "Weapon";

            weaponContainer.SetActive(true);

            weaponContainer.transform.parent = root.transform;
            weaponContainer.transform.localScale = Vector3.one;
        }

        public void RemoveWeapon()
        {
            if (weaponContainer != null)
            {
                // Detaching first removes the weapon from root's children at once, because Unity's
                // Destroy takes effect only at the end of the frame.
                weaponContainer.transform.parent = null;
                GameObject.Destroy(weaponContainer);
            }
            weaponContainer = null;
        }

        #endregion

        #region wing

        /// <summary>
        /// Replaces any existing wing. The object must contain a "bodyctrl" child, because the
        /// lookup result is dereferenced directly. The scale argument overrides the earlier reset
        /// to one.
        /// </summary>
        public void AddWing(GameObject p_go, Vector3 scale)
        {
            RemoveWing();
            if (p_go == null)
            {
                return;
            }

            wingContainer = p_go;
            wingContainer.name = "Wing";
            wingctrl = TTools.GetChildByName(wingContainer.transform, "bodyctrl").gameObject;
            wingContainer.transform.parent = root.transform;
            wingContainer.transform.localScale = Vector3.one;
            wingContainer.SetActive(true);
            wingContainer.transform.localPosition = Vector3.zero;
            wingContainer.transform.localRotation = Quaternion.identity;
            wingContainer.transform.localScale = scale;

            Transform bone_wing = TTools.GetChildByName(root.transform, "bone_wing");
            // Each direct child of wingctrl gets an EffectBind pointing at root's "bone_wing",
            // which is null if the bone is absent.
            foreach (Transform item in wingctrl.transform)
            {
                EffectBind ebind = item.gameObject.AddComponent<EffectBind>();
                ebind.ts = bone_wing;
            }
            wingAnimation = wingctrl.animation;
            wingAnimation.playAutomatically = false;
        }

        public void RemoveWing()
        {
            if (wingContainer != null)
            {
                GameObject.Destroy(wingContainer);
                wingContainer = null;
            }
            wingAnimation = null;
            wingctrl = null;
        }

        #endregion

        #region fire

        /// <summary>
        /// The fire container is created unparented and named after root, for example "Fire_Hero",
        /// so the effect stays in world space instead of following the character.
        /// </summary>
        public void AddFire(GameObject p_go)
        {
            fireContainer = new GameObject();
            fireContainer.name = string.Format("Fire_{0}", root.name);
            firectrl = p_go;
            firectrl.SetActive(true);
            firectrl.name = "firectrl";
            firectrl.transform.parent = fireContainer.transform;
            firectrl.transform.localPosition = Vector3.zero;
            firectrl.transform.localRotation = Quaternion.identity;

            fireTrm = firectrl.transform;
        }

        public void RemoveFire()
        {
            if (fireContainer != null)
            {
                GameObject.Destroy(fireContainer);
                fireContainer = null;
            }
            firectrl = null;
            fireTrm = null;
        }

        #endregion

        #region mount resource

        /// <summary>
        /// Applies a uniform scale, for example 1.5 gives (1.5, 1.5, 1.5). The mount must contain
        /// an Animation component and a "bodyctrl" child, because both are used without null
        /// checks.
        /// </summary>
        public void AddMount(GameObject p_go, float scale)
        {
            if (p_go == null)
            {
                return;
            }

            mountContainer = p_go;
            mountContainer.name = "Mount";
            mountContainer.SetActive(true);
            mountAnimation = mountContainer.GetComponentInChildren<Animation>();
            mountAnimation.playAutomatically = false;
            mountContainer.transform.parent = root.transform;
            mountContainer.transform.localPosition = Vector3.zero;
            mountContainer.transform.localRotation = Quaternion.identity;
            mountContainer.transform.localScale = Vector3.one * scale;
            mountctrl = TTools.GetChildByName(mountContainer.transform, "bodyctrl").gameObject;
            mountctrl.transform.parent = mountContainer.transform;
            // The rider bone that ProcessMount uses to seat the body. It stays null if the mount
            // has no "bone_rider".
            mountPointTrm = TTools.GetChildByName(mountContainer.transform, "bone_rider");
        }

        /// <summary>
        /// Shows or hides the mount without destroying it or clearing the cached references.
        /// </summary>
        public void ActivityMount(bool activity)
        {
            if (mountContainer != null)
            {
                mountContainer.SetActive(activity);
            }
        }

        public void RemoveMount()
        {
            if (mountContainer != null)
            {
                GameObject.Destroy(mountContainer);
            }
            mountContainer = null;
            mountAnimation = null;
            mountPointTrm = null;
            mountctrl = null;
        }

        #endregion

        #region BindEff

        /// <summary>
        /// The effect is parented under root and matched to root's world position and rotation.
        /// </summary>
        public void AddBindEff(GameObject p_go, float scale)
        {
            bindEffContainer = p_go;
            bindEffContainer.name = "BindEff";
            bindEffContainer.SetActive(true);
            Transform trm_bindeff = bindEffContainer.transform;
            trm_bindeff.parent = root.transform;
            trm_bindeff.position = root.transform.position;
            trm_bindeff.rotation = root.transform.rotation;
        }

        public void RemoveBindEff()
        {
            if (bindEffContainer != null)
            {
                GameObject.Destroy(bindEffContainer);
            }
            bindEffContainer = null;
        }

        #endregion


    }
}
