// The host's eyes on play beside ArenaScreen (not a game script): it prints as "[host]" lines, each
// when it changes, a hero's states, each skill he casts (the game's launch-skill event, raised by
// HeroController's Basic or Ultimate) and the skill objects in the arena, the HUD's countdown,
// streak, multiplier, combination and goals' life bars, and on the Volcano the capture zones, the
// points, the capture and the meteors landing (ArenaScreen prints the blocked goals); in every
// scene the music event and the buses' volumes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HeroSkills;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static partial class Program
{
    static readonly Dictionary<string, string> watched = new Dictionary<string, string>();
    static SoundManager sound;

    // Prints what + now when now differs from what was printed under what (quiet before the first);
    // a null or empty now prints nothing.
    static void Show(string what, string now, string quiet = null, string print = null)
    {
        string before;
        if (!watched.TryGetValue(what, out before)) before = quiet;
        watched[what] = now;
        if (now != before && !string.IsNullOrEmpty(now)) Say(what + (print ?? now));
    }

    // The music the sound manager last started and the volumes its buses hold.
    static void WatchSound()
    {
        if (sound == null) sound = UnityEngine.Object.FindObjectOfType<SoundManager>();
        if (sound == null) return;
        Show("music: ", Field<string>(sound, "lastMusic"));
        foreach (string bus in new[] { "vca:/Music", "vca:/FX", "vca:/Referee" })
        {
            FMOD.Studio.VCA vca;
            float volume, final;
            FMODUnity.RuntimeManager.StudioSystem.getVCA(bus, out vca);
            vca.getVolume(out volume, out final);
            Show("bus " + bus + " volume: ", volume.ToString("0.##"));
        }
    }

    class ArenaWatch : MonoBehaviour
    {
        Match match;
        GUIControlller gui;
        readonly HashSet<HeroCharacter> listened = new HashSet<HeroCharacter>();
        readonly HashSet<Component> present = new HashSet<Component>();

        void Start()
        {
            match = Match.Instance;
            gui = FindObjectOfType<GUIControlller>();
        }

        void Update()
        {
            foreach (HeroCharacter hero in match.GetAllPlayers())
            {
                if (hero == null || hero.heroCondition.StateManager == null) continue;
                HeroCharacter caster = hero;
                if (listened.Add(hero)) hero.heroController.OnHeroLaunchSkill += () => Cast(caster);
                string[] states = Enum.GetValues(typeof(StateData.Type)).Cast<StateData.Type>().Where(hero.heroCondition.StateManager.IsActive).Select(s => s.ToString()).ToArray();
                Show(Name(hero) + " states: ", states.Length > 0 ? string.Join(", ", states) : "none", "none");
                HUDCombination combination = hero.heroCondition.currentCombination;
                Show("HUD combination over " + Name(hero) + ": ", combination != null && combination.isActiveAndEnabled ? string.Join(" ", combination.currentCombination) : null);
            }
            Appearing<SkillsNature>(nature => nature.skillNatureParameters.player > 0 && !(nature is BallCondition), nature =>
                Name(match.GetPlayer(nature.skillNatureParameters.player)) + " skill object: " + nature.name.Replace("(Clone)", "") + " at " + nature.transform.position);

            object countDown = Field<object>(gui, "countDownController");
            ParticleSystem step = Field<ParticleSystem>(countDown, "currentStep");
            Show("HUD countdown: ", step != null ? step.name.Replace("(Clone)", "").Replace("CountDown", "") : null);
            string streak = Field<TextMeshProUGUI>(gui, "streakCounter").text;
            Show("HUD streak: ", streak != "" ? streak + " (" + Field<TextMeshProUGUI>(gui, "streakBonus").text + ")" : null);
            TextMeshProUGUI multiplier = Field<TextMeshProUGUI>(gui, "multiplerTxt");
            Show("HUD multiplier: ", multiplier != null ? multiplier.text : null);
            for (int i = 0; i < 2; i++)
            {
                float shield = Field<Image[]>(gui, "hpShieldBar")[i].fillAmount;
                Show("HUD goal " + (i + 1) + " life bar: ", Field<Image[]>(gui, "hpBar")[i].fillAmount.ToString("0.00") + (shield > 0f ? ", shield " + shield.ToString("0.00") : ""));
            }

            Match2 volcano = match as Match2;
            if (volcano == null) return;
            foreach (CaptureController zone in Field<CaptureController[]>(volcano, "capturePoints"))
                Show("capture zone " + zone.name + ": ", zone.isEnabled() ? zone.isCapturing() ? "being captured" : "open" : "closed", "closed");
            int[] points = { int.Parse(gui.scoreTeam1.text), int.Parse(gui.scoreTeam2.text) };
            Show("capture points: ", points[0] / 10 + " - " + points[1] / 10, "0 - 0", points[0] + " - " + points[1]);
            Show("capture zones ", volcano.matchEventState == Match2.EventStates.Alligned ? "captured by team " + (points[0] >= points[1] ? 1 : 2) : null);
            Appearing<FloorObject>(floor => true, floor => "meteor lands at " + floor.transform.position);
        }

        // Prints each object of the kind that is new in the scene (or back from its pool).
        void Appearing<T>(Func<T, bool> counts, Func<T, string> line) where T : Component
        {
            T[] now = FindObjectsOfType<T>().Where(counts).ToArray();
            foreach (T thing in now)
                if (!present.Contains(thing)) Say(line(thing));
            present.RemoveWhere(thing => thing is T);
            present.UnionWith(now);
        }

        // The slot the hero casts and the skill its controller holds. Once an instant skill is over,
        // or a skill set skilling to All, the caller (Basic or Ultimate) tells it, and the offensive
        // start's mark on a hero holding the ball (a catch during the skill clears the mark).
        void Cast(HeroCharacter hero)
        {
            SkillData.SkillType slot = hero.skilling;
            if (slot < SkillData.SkillType.BasicOffensive || slot > SkillData.SkillType.UltimateDefensive)
            {
                string caller = new System.Diagnostics.StackTrace().GetFrames().Select(f => f.GetMethod()).First(m => m.DeclaringType == typeof(HeroController)).Name;
                slot = (SkillData.SkillType)Enum.Parse(typeof(SkillData.SkillType), caller + (hero.HaveBall(false) && hero.launchSkillInCurrentPosesion ? "Offensive" : "Defensive"));
            }
            Say(Name(hero) + " casts " + slot + ": " + SkillName(hero.Skills.GetController(slot)));
        }

        // The skill object's class, in words: ZyhonEnhancersManager is "Zyhon Enhancers".
        static string SkillName(object holder)
        {
            foreach (FieldInfo field in holder.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                object value = field.GetValue(holder);
                if (value is ISkill) return System.Text.RegularExpressions.Regex.Replace(value.GetType().Name.Replace("Manager", ""), "(?<=[a-z])(?=[A-Z])", " ");
                string name = value is LaunchSkill || value is Controllable ? SkillName(value) : null;
                if (name != null) return name;
            }
            return null;
        }

        static string Name(HeroCharacter hero)
        {
            return hero.GetCharacterName() + " (player " + hero.GetPlayerNumber() + ")";
        }
    }
}
