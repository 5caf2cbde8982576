// The data assets the menu windows read, as the Resources folders hold them: the local copies of
// the backend's catalogs (text assets under Catalogs/) and the profile, platform, skill, talent,
// hero and pose data. The scenes' windows take them from here by their Resources paths
// (ProfileInfo, PlatformInfo, SkillInfo, TalentData, HeroInfo, HeroPoses). Art is blank: a sprite
// holds only its name.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PixelCustomMenuSystem.SpecificImplementation;
using UnityEngine;

using static SceneFile;

static partial class FirstScene
{
    // As many as the code indexes: the computer's players take avatars 0-100 and frames 0-11;
    // platform 0 is PS4, 1 PC.
    public const int Avatars = 101, Frames = 12, SkinSets = 3, Poses = 3;
    static readonly string[] codes = { "B1T1", "B1T2", "B1T3", "B1T4", "B1T5", "B2T1", "B2T2", "B2T3", "B2T4", "B2T5" };

    static partial void AddMenuAssets()
    {
        string[] heroes = Enumerable.Range(0, 8).Select(i => HeroNames.GetHeroByIndex(i).ToString()).ToArray();

        // The catalogs, with a price in diamonds (DI) or gold (GO) and the custom data an item holds.
        AddCatalog("Avatar", Enumerable.Range(0, Avatars).Select(i => Item("Avatar", "avatar" + i.ToString("D3"), "DI", 50, null)));
        AddCatalog("Frame", Enumerable.Range(0, Frames).Select(i => Item("Frame", "frame" + i.ToString("D3"), "DI", 80, null)));
        AddCatalog("Skin", from hero in heroes
                           from HeroSkinning.SkinType type in System.Enum.GetValues(typeof(HeroSkinning.SkinType))
                           from set in Enumerable.Range(0, SkinSets)
                           select Item("Skin", hero + type + "Piece" + set.ToString("D3"), "DI", 100 * set, null));
        AddCatalog("Pose", from hero in heroes
                           from pose in Enumerable.Range(0, Poses)
                           select Item("Pose", hero + "Pose" + pose.ToString("D3"), "DI", 60, null));
        string[] chests = { "greenChest", "blueChest", "purpleChest", "orangeChest" };
        AddCatalog("Chest", chests.Select((chest, i) => Item("Chest", chest, "GO", 500 * (i + 1), "{\"MaxQuantity\": " + (10 - 2 * i) + "}")));

        ProfileInfoScriptable profileInfo = Asset<ProfileInfoScriptable>();
        profileInfo.AvatarSprites = Sprites("avatar", Avatars);
        profileInfo.FrameSprites = Sprites("frame", Frames);
        EngineLoop.AddResource("ProfileInfo", profileInfo);

        PlatformInfoScriptable platformInfo = Asset<PlatformInfoScriptable>();
        platformInfo.platformSprites = new[] { Sprite("PS4"), Sprite("PC") };
        EngineLoop.AddResource("PlatformInfo", platformInfo);

        // Four skills a hero, in hero order and then skill-type order.
        SkillInfoScriptable skillInfo = Asset<SkillInfoScriptable>();
        skillInfo.HeroSkillsSprite = (from hero in heroes
                                      from SkillInfoScriptable.SkillTypes skill in System.Enum.GetValues(typeof(SkillInfoScriptable.SkillTypes))
                                      select Sprite(hero + skill)).ToArray();
        EngineLoop.AddResource("SkillInfo", skillInfo);

        // A talent icon is found by its name: the hero's name and the talent's code.
        TalentData talentData = Asset<TalentData>();
        Set(talentData, "_talentSprites", (from hero in heroes from code in codes select Sprite(hero + code)).ToArray());
        EngineLoop.AddResource("TalentData", talentData);

        HeroInfoScriptable heroInfo = Asset<HeroInfoScriptable>();
        heroInfo.HeroAvatars = heroes.Select(hero => Sprite(hero + "Avatar")).ToArray();
        heroInfo.HeroPortraits = heroes.Select(hero => Sprite(hero + "Portrait")).ToArray();
        EngineLoop.AddResource("HeroInfo", heroInfo);

        HeroPosesScriptable heroPoses = Asset<HeroPosesScriptable>();
        heroPoses.Heroes = heroes.Select(hero => new HeroPosesScriptable.Character
        {
            Name = hero,
            Animations = Enumerable.Range(0, Poses).Select(pose => new AnimationClip { name = hero + "Pose" + pose.ToString("D3"), length = 2f }).ToArray()
        }).ToArray();
        heroPoses.MenuPoseSprite = Sprite("MenuPose");
        EngineLoop.AddResource("HeroPoses", heroPoses);
    }

    static void AddCatalog(string version, IEnumerable<CatalogItemProxy> items)
    {
        string json = JsonConvert.SerializeObject(new { CatalogVersion = version, Catalog = items.ToArray() });
        EngineLoop.AddResource(CatalogHelper.CatalogsPath + version, new TextAsset(json) { name = version });
    }

    static CatalogItemProxy Item(string version, string id, string currency, int price, string customData)
    {
        CatalogItemProxy item = new CatalogItemProxy { CatalogVersion = version, ItemId = id, CustomData = customData ?? "{}" };
        item.VirtualCurrencyPrices[currency] = price;
        return item;
    }

    static Sprite[] Sprites(string prefix, int count)
    {
        return Enumerable.Range(0, count).Select(i => Sprite(prefix + i.ToString("D3"))).ToArray();
    }

    static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }
}
