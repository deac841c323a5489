/// <summary>
/// Identifiers for game events, numbered 0 to 32 in blocks: user, config, language and purchase
/// setup; hidden-object search steps; house and room state; alerts and popups; UI transitions;
/// missions; purchases; the back button; screens; and language changes. Unlike most enums here, 0
/// is a real event, INIT_USER, so a default-initialised EventId means INIT_USER rather than none.
/// </summary>
public enum EventId
{
    INIT_USER = 0,
    SAVE_USER_STATE = 1,
    RESET_USER = 2,

    INIT_CONFIG = 3,

    INIT_LANGUAGES = 4,

    INIT_PURCHASES = 5,

    /// Hidden Object Events
    HO_SET_UP_AVAILABLE_ITEMS = 6,
    HO_INITIALIZE_NEW_ITEM_SET = 7,
    HO_SET_NEW_CURRENT_ITEM = 8,
    HO_COLLECT_CURRENT_ITEM = 9,
    HO_SEARCH_STARTED = 10,
    HO_ITEM_FOUND = 11,

    HOUSE_STATE_UPDATED = 12,
    HOUSE_ZOOM_IN = 13,
    HOUSE_ZOOM_OUT = 14,
    HOUSE_UPDATE_STAFF_SKIN = 15,
    ROOM_HIGHLIGHT = 16,

    ALERT_START_ALERT = 17,

    OPEN_COLLECTION_POPUP = 18,
    OPEN_IAP_POPUP = 19,

    /// UI Transition events 
    UI_POPUP_STATUS_CHANGED = 20,
    UI_TRANSITION_SHOW = 21,
    UI_TRANSITION_HIDE = 22,

    MISSION_SELECT_SCENE = 23,
    MISSION_FINISHED = 24,

    PURCHASE_UNLOCK_PURCHASES = 25,
    PURCHASE_ADD_PACKAGE = 26,
    PURCHASE_UPDATE_PURCHASED_PACKAGES = 27,

    BACK_BUTTON_PRESSED = 28, 
    UI_SCREENS_SHOW = 29, 
    UI_SCREENS_HIDE = 30,

    CHANGE_LANGUAGE = 31,
    LANGUAGE_CHANGED = 32,

}
