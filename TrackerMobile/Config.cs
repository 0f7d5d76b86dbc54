/*
 * Lazily created singleton configuration whose private constructor also registers it as
 * BaseConfig.Instance; Initialize creates it if needed and runs Init.
 */
using Core;

namespace TrackerMobile
{
    public class Config : BaseConfig
    {
        private static Config instance;

        private Config()
        {
            Core.BaseConfig.Instance = this;
        }

        public static Config Instance
        {            
            get
            {
                if (instance == null)
                {
                    instance = new Config();
                }
                return instance;
            }            
        }

        public static void Initialize()
        {
            Config.Instance.Init();
        }
    }
}
