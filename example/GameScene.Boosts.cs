// The scene and prefabs of the boosts, the onboarding and the shop: the boost panel and the boost effects of the
// grid screens, the boost button and the particle trail that the inspector draws, the onboarding overlay (a
// screen-change callback of the ScreenHolder) and a plain shop screen that an empty boost button opens.
using Assets.Main.src.app.tutorial;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Assets.NordeDor.Unity.Framework.UI.ParticleEffects;
using Assets.DORDELIX;
using Assets.Scripts.src.app.screens.screen;
using Assets.Scripts.src.app.ui.Boosts;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class GameScene
    {
        private static void RegisterBoostPrefabs()
        {
            Prefabs.Register("Prefabs/BoostButton", BuildBoostButton);
            Prefabs.Register("Prefabs/PointsPathParticles", BuildParticlesTrail);
        }

        /// <summary>The boost panel (its buttons come from the boost button prefab) and the effects of each boost.</summary>
        private static void AddBoosts(BaseGridView view)
        {
            var panel = Child(view.gameObject, "BoostPanel").AddComponent<BoostPanelScript>();
            panel._BoostPanelContent = Child(panel.gameObject, "Content").AddComponent<HorizontalLayoutGroup>();
            panel._ButtonPrefab = Resources.Load<GameObject>("Prefabs/BoostButton");
            view._BoostPanel = panel;

            var effects = Child(view.gameObject, "BoostsEffects");
            view._BoostsEffects = effects.AddComponent<BoostsEffectsScript>();
            Effect<RewindEffect>(effects, "Rewind");
            var blackOut = Effect<BlackOutEffect>(effects, "BlackOut");
            blackOut._EffectTranform.gameObject.AddComponent<Image>();
            blackOut._EffectTranform.gameObject.AddComponent<SpriteSheet>().m_Sprites = Art("BlackOut0", "BlackOut1");
            var inspector = Effect<InspectorEffect>(effects, "Inspector");
            inspector._TileSounds = new[] { Child(inspector.gameObject, "AiSound").AddComponent<SoundEffect>(),
                Child(inspector.gameObject, "PlayerSound").AddComponent<SoundEffect>() };
        }

        private static T Effect<T>(GameObject effects, string name) where T : BoostEffect
        {
            var effect = Child(effects, name).AddComponent<T>();
            effect._EffectTranform = Child(effect.gameObject, "Effect").transform;
            return effect;
        }

        /// <summary>A boost button: its icon, the count it shows (the prefab's text reads 0) and its glow.</summary>
        private static GameObject BuildBoostButton()
        {
            var button = new GameObject("BoostButton", typeof(Image), typeof(Button));
            var boost = button.AddComponent<BoostButtonScript>();
            boost._BoostRemainingText = Child(button, "Count").AddComponent<Text>();
            boost._BoostRemainingText.text = "0";
            return button;
        }

        /// <summary>A particle trail that moves along points: four particle systems, each with its renderer.</summary>
        private static GameObject BuildParticlesTrail()
        {
            var trail = new GameObject("PointsPathParticles");
            var script = trail.AddComponent<ParticlesTrailEffectScript>();
            trail.AddComponent<PointsMove>();
            script._BaseTrailParticles = Particles(trail, "BaseTrail");
            script._GlowParticles = Particles(trail, "Glow");
            script._NoiseTrailParticles = Particles(trail, "NoiseTrail");
            script._ShardsParticles = Particles(trail, "Shards");
            return trail;
        }

        private static ParticleSystem Particles(GameObject parent, string name)
        {
            var particles = Child(parent, name);
            particles.AddComponent<Renderer>();
            return particles.AddComponent<ParticleSystem>();
        }

        /// <summary>The onboarding overlay over the screens: the dimmed frame around the highlighted button of each step.</summary>
        private static MonoCallback AddOnBoarding(GameObject canvas)
        {
            var onBoarding = Child(canvas, "OnBoarding").AddComponent<OnBoarding>();
            onBoarding._RectView = Child(onBoarding.gameObject, "RectView").AddComponent<RectView>();
            onBoarding._RectView.CreateBackground();
            onBoarding._RectView.CreateClickAbleArea();
            onBoarding._Steps = new[] { new Rect(0, 60, 420, 110), new Rect(-130, 150, 220, 220), new Rect(0, 180, 420, 110) };
            return new MonoCallback { _GameObject = onBoarding.gameObject };
        }
    }
}
