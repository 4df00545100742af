/*
 * Lazily created singleton that exposes resource paths and file extensions taken from
 * ConstantConfig.
 */
using UnityEngine;

using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Config;

namespace MelroLix.ARpg.Engine
{
    public class GameResource
    {
        static GameResource instance = null;
        string m_sLocalPath = string.Empty;

        public GameResource()
        {


        }

        public static GameResource GetInst()
        {
            if (instance == null)
            {
                instance = new GameResource();
            }

            return instance;
        }

        private void InitPath()
        {
        }


        public string LocalPath
        {
            get
            {
                // The root path is fetched once and cached. An empty result is looked up again on
                // the next read.
                if (m_sLocalPath == null || m_sLocalPath == string.Empty)
                {
                    m_sLocalPath = ConstantConfig.RESLoaclRootPath();
                }
                return m_sLocalPath;
            }
        }

        /// <summary>
        /// These two properties read ConstantConfig on every access and cache nothing.
        /// </summary>
        public string ResourceExtension
        {
            get
            {
                return ConstantConfig.fileSuff;
            }
        }

        public string SourceResourceExtension
        {
            get
            {
                return ConstantConfig.SourceFileSuff;
            }
        }
    }
}
