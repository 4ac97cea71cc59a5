/// <summary>
/// Shared enumerations for the game: weapon and tool animations, bot temperament, state and kind,
/// game mode and play state, recipe units and tabs, item class, type and use, interface languages,
/// share-button textures and weapon kinds. Most members take default numbering from zero, so their
/// integer values follow declaration order and inserting a member shifts every later value.
/// </summary>
public enum AnimationType
{
    Fist,
    Knife,
    Axe,
    BowStart,
    BowEnd,
    FishingStart,
    FishingEnd
}

public enum BotAggressiveness
{
    Flee,
    Weak,
    Calm,
    Aggressive
}

public enum BotState
{
    Idle,
    Walk,
    Run,
    Death,
    Attack
}

public enum BotType
{
    Wolf,
    Fox,
    Boar,
    Lion,
    Fish,
    Rabbit,
    Mouse,
    Snake,
    Bird,
    Crab,
    Turtle
}

public enum BotTypeT
{
    Ground,
    Bird,
    Fish
}

public enum GameMode
{
    /// <summary>
    /// Starting at 1 means default(GameMode), which is 0, matches no named member.
    /// </summary>
    Missions = 1,
    Survival
}

public enum GameState
{
    Play,
    Pause,
    Win,
    Lose,
    Tutorial
}

public enum IngredientUnit
{
    Spoon,
    Cup,
    Bowl,
    Piece
}

public enum ItemClass
{
    Weapon,
    Food,
    /// <summary>
    /// Others is set to 100, leaving the values between Food and it unused.
    /// </summary>
    Others = 100
}

public enum ItemType
{
    Fists,
    PickAxe,
    Knife,
    Club,
    Axe,
    Sword,
    Spear,
    Pistol,
    Bow,
    Arrow,
    Rifle,
    FishingPole,

    /// <summary>
    /// Each explicit value restarts the count, so Banana is 101, Potatoes 102 and so on through
    /// HealPotion at 112.
    /// </summary>
    Coconut = 100,
    Banana,
    Potatoes,
    Berries,
    HealthPack,
    Fish,
    Meat,
    FriedMeat,
    Chocolate,
    Soda,
    Water,
    Drugs,
    HealPotion,

    /// <summary>
    /// Wood restarts the numbering at 300, so Stone is 301 and Matches 307.
    /// </summary>
    Wood = 300,
    Stone,
    Iron,
    Flower,
    Bottle,
    Stick,
    Campfire,
    Matches,

    /// <summary>
    /// From Map at 500 every later member is numbered in order, so adding one in the middle changes
    /// the values of all that follow.
    /// </summary>
    Map = 500,
    Daybook,
    Flashlight,
    Sunglasses,
    Sandwatches,
    TownSign,
    Newspaper,
    Radio,
    AntiRadSuit,
    AirTank,
    Portal,
    Cave,
    AnimalSkin,
    Charcoal,
    Flint,
    Fiber,
    Cloth,
    Leather,
    Rope,
    CornSeed,
    SunflowerSeed,
    CarrotSeed,
    Carrot,
    Oil,
    ClothShirt,
    ClothPlants,
    ClothBoots,
    FirstAidAdd,
    BFloor,
    BWall,
    BWallWW,
    BWallWD,
    BTable,
    BTableM,
    BTableS,
    BStair,
    BBox,
    BBed,
    BRoof,
    BTorch,
    BTableW,
    BTableA,
    BTableB,
    BMetalTrap,
    BWallS,
    BWallSWW,
    BWallSWD,
    BWallSWD2,
    BRoofS,
    BWallSWR,
    well,
    railing1,
    railing2,
    railing3,
    railing4,
    railing5,
    BFloor1,
    BFloor2,
    HTorch,
    SWD,
    Knife_1,
    Hammer_s,
    Hammer_b,
    Bat,
    Plunger,
    CrowBar,
    Shovel,
    HockeStick,
    Pipe,
    Ak,
    Pistol_01,
    Mp5,
    PostolBullet,
    RifleBullet,
    GunPowder,
    FlintPowder,
    Dynamite,
    WallSection,
    Boots,
    Trousers,
    Coat,
    Gloves,
    Headwear,
    EnergyRiffle,
    BFR3000,
    U_SmallRoom,
    U_BigRoom,
    U_InnerLock,
    U_Observatory,
    U_Corridor_I,
    U_Corridor_X,
    U_Corridor_G,
    U_Corridor_T,
    U_Corridor_Vertical,
    Machete
}

public enum ItemUsingType
{
    /// <summary>
    /// NotSet is -1, so None takes 0, the default value of the enum.
    /// </summary>
    NotSet = -1,
    None,
    Eat,
    Use,
    Equip,
    PlayPhrase,
    Loot,
    Poot
}

public enum Languages
{
    EN,
    RU,
    UR,
    AR,
    ZH,
    DE,
    DA,
    ES,
    FI,
    FR,
    ID,
    HE,
    HI,
    IT,
    JA,
    KO,
    MS,
    NL,
    FL,
    PL,
    PT,
    RO,
    SV,
    TH,
    TR,
    UK,
    VI
}

public enum MyTextures
{
    play,
    t_share,
    f_share,
    b_share
}

public enum RecipeList
{
    Main,
    Weapons,
    Foods,
    Chemistry,
    Buildings,
    Basket,
    UnderwaterWeapons,
    UnderwaterBuildings,
    Furniture
}

public enum WeaponType
{
    /// <summary>
    /// Gun starts at 1, so 0 names no weapon kind.
    /// </summary>
    Gun = 1,
    Grenade,
    Melee,
    Bow,
    FishingRod
}
