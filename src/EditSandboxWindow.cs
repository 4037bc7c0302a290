/*
 * Lets the player review and change a game's sandbox rules as pairs of on/off toggles: fog of war,
 * tech research, market, free construction, free land routes, unlimited space ports and monuments,
 * unrestricted elevated rail and free resource creation. Opening the window copies the live values
 * from Game.instance and Player.me into a private SandboxGameSettings. Each toggle click only
 * edits that copy through the matching Change method, which may also update a warning or the
 * space-port controls. The Refresh methods push the copy back onto the toggles while
 * isSettingToggles is raised, so those writes are not taken as clicks. Nothing reaches the game
 * until ClickSave runs SaveSettings, which applies the pending values and closes; closing by any
 * other route drops the edits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MiroRix.UI;
using TMPro;

public class EditSandboxWindow : ProjectRomeWindow
{
    [Header( "Fog Of War" )]
    public Toggle fogOfWarOnTgl;
    public TextMeshProUGUI fogOfWarOnLbl;
    public Toggle fogOfWarOffTgl;
    public TextMeshProUGUI fogOfWarOffLbl;
    /// <summary>
    /// Shown only while the pending pick turns fog off although it is on now; RefreshFogOfWar locks
    /// the fog toggles once fog is off, so this window cannot turn it back on.
    /// </summary>
    public GameObject fogOfWarRevertWarningGrp;
    
    [Header( "Market" )]
    public Toggle marketOnTgl;
    public Toggle marketOffTgl;
    
    [Header( "Tech Research" )]
    public Toggle techResearchNoneTgl;
    public TextMeshProUGUI techResearchNoneLbl;
    public Toggle techResearchAllTgl;
    public TextMeshProUGUI techResearchAllLbl;
    /// <summary>
    /// Shown only while ALL is picked and Player.me still lacks some tech; once everything is
    /// researched RefreshTechResearch locks these toggles.
    /// </summary>
    public GameObject techResearchRevertWarningGrp;
    
    [Header( "Free Construction" )]
    public Toggle freeConstructionOnTgl;
    public Toggle freeConstructionOffTgl;
    
    [Header( "Free Land Routes" )]
    public Toggle freeLandRoutesOnTgl;
    public Toggle freeLandRoutesOffTgl;
    
    [Header( "Unlimited Space Ports" )] 
    public TextMeshProUGUI unlimitedSpacePortsLbl;
    public TextMeshProUGUI unlimitedSpacePortsToggleOnLbl;
    public TextMeshProUGUI unlimitedSpacePortsToggleOffLbl;
    public Toggle unlimitedSpacePortsOnTgl;
    public Toggle unlimitedSpacePortsOffTgl;
    
    [Header( "Unlimited Monuments" )] 
    public Toggle unlimitedMonumentsOnTgl;
    public Toggle unlimitedMonumentsOffTgl;
    
    [Header( "Unrestricted Elevated Rail" )]
    public Toggle unrestrictedElevatedRailOnTgl;
    public Toggle unrestrictedElevatedRailOffTgl;
    
    [Header( "Free Resource Creation" )]
    public Toggle freeResourceCreationOnTgl;
    public Toggle freeResourceCreationOffTgl;

    /// <summary>
    /// Label colour for the unlimited space ports texts while the market is off; the other locked
    /// labels use Color.grey instead.
    /// </summary>
    public Color disabledLabelCol;
    
    /// <summary>
    /// Raised by every Refresh method while it writes toggle isOn values. The Click handlers return
    /// at once while it is true, so those writes don't re-enter the Change methods and overwrite
    /// pending settings.
    /// </summary>
    private bool isSettingToggles;   
    
    /// <summary>
    /// Pending choices edited by the Click handlers; SaveSettings is the only place they are
    /// applied to the game.
    /// </summary>
    private SandboxGameSettings sandboxGameSettings = new SandboxGameSettings();
    
    /// <summary>
    /// Closes without calling SaveSettings, so every pending change is discarded.
    /// </summary>
    private void DoBack()
    {
        CloseSelf();
    }
    
    protected override void OnRightClick()
    {
        DoBack();
    }

    protected override IEnumerator ProcessOpen( WindowParams parameters )
    {
        // Each Change call seeds one pending value from the live state before RefreshAll reads
        // them, so the toggles open showing the current game. The fog and tech warnings come out
        // hidden here, because each seeded value equals the live one.
        ChangeFogOfWar( Game.instance.environmentVariables.IsFogWar() ? GameSettingFogOfWar.ON : GameSettingFogOfWar.OFF );
        ChangeTechResearch( Player.me.HasResearchedAllTech() ? GameSettingTechResearch.ALL : GameSettingTechResearch.NONE );
        // ChangeMarket already redraws the space-port toggles before their own pending value is
        // seeded three calls later; RefreshAll then draws them again with the seeded value.
        ChangeMarket( Game.instance.isMarketEnabled ? GameSettingMarket.ON : GameSettingMarket.OFF );
        ChangeFreeConstruction( Game.instance.isFreeConstruction ? GameSettingFreeConstruction.ON : GameSettingFreeConstruction.OFF );
        ChangeFreeLandRoutes( Game.instance.isFreeLandRoutes ? GameSettingFreeLandRoutes.ON : GameSettingFreeLandRoutes.OFF );
        ChangeUnlimitedSpacePorts( Game.instance.isSpacePortsUnlimited ? GameSettingUnlimitedSpacePorts.ON : GameSettingUnlimitedSpacePorts.OFF );
        ChangeUnlimitedMonuments( Game.instance.isMonumentUnlimited ? GameSettingUnlimitedMonuments.ON : GameSettingUnlimitedMonuments.OFF );
        ChangeUnrestrictedElevatedRail( Game.instance.isElevatedRailUnrestricted ? GameSettingUnrestrictedElevatedRail.ON : GameSettingUnrestrictedElevatedRail.OFF );
        ChangeFreeResourceCreation( Game.instance.isFreeResourceCreation ? GameSettingFreeResourceCreation.ON : GameSettingFreeResourceCreation.OFF );

        RefreshAll();
        return base.ProcessOpen( parameters );
    }

    public override void FinaliseDestroy()
    {
        // Writes any PlayerPrefs changes to disk before the base class tears the window down.
        PlayerPrefs.Save();
        base.FinaliseDestroy();
    }

    #region Save Changes
    /// <summary>
    /// Applies the pending values to the live game in a fixed order, then closes the window.
    /// </summary>
    private void SaveSettings()
    {
        // Only ALL acts here; choosing NONE takes back no tech that has already been researched.
        if ( sandboxGameSettings.techResearchSetting == GameSettingTechResearch.ALL )
        {
            Player.me.ResearchAllTechs();
        }
        
        // The flag is set before RefreshAllFogOfWar runs, so the refresh sees the new value.
        Game.instance.environmentVariables.SetFogOfWar( sandboxGameSettings.fogOfWarSetting == GameSettingFogOfWar.ON );
        Game.instance.RefreshAllFogOfWar();
        
        Game.instance.ChangeMarketEnabled( sandboxGameSettings.marketSetting == GameSettingMarket.ON );
        
        Game.instance.isFreeConstruction = sandboxGameSettings.freeConstructionSetting == GameSettingFreeConstruction.ON;
        
        Game.instance.isFreeLandRoutes = sandboxGameSettings.freeLandRoutesSetting == GameSettingFreeLandRoutes.ON;

        // Applied whatever the market setting is, even while the space-port toggles are locked
        // with the market off.
        Game.instance.isSpacePortsUnlimited = sandboxGameSettings.unlimitedSpacePortsSetting == GameSettingUnlimitedSpacePorts.ON;
        // Each player gets the same treatment: ON removes the count-limit entries for both space
        // port sizes from buildingCountLimitDict, OFF writes each size's maxAmount from its
        // building info back in, adding the entry if it was missing. Remove on an absent key just
        // returns false, so repeated saves with ON do not throw.
        foreach ( Player player in Game.instance.playerManager.players )
        {
            if( Game.instance.isSpacePortsUnlimited )
            {
                player.buildingCountLimitDict.Remove( BuildingID.Space_Port );
                player.buildingCountLimitDict.Remove( BuildingID.Space_Port_Large );
            }
            else
            {
                player.buildingCountLimitDict[BuildingID.Space_Port] = BuildingID.Space_Port.ToInfo().maxAmount;
                player.buildingCountLimitDict[BuildingID.Space_Port_Large] = BuildingID.Space_Port_Large.ToInfo().maxAmount;
            }
        }
        
        Game.instance.isMonumentUnlimited = sandboxGameSettings.unlimitedMonumentsSetting == GameSettingUnlimitedMonuments.ON;
        // Same pattern as the space ports, here for the three monument sizes.
        foreach ( Player player in Game.instance.playerManager.players )
        {
            if( Game.instance.isMonumentUnlimited )
            {
                player.buildingCountLimitDict.Remove( BuildingID.Monument_Large );
                player.buildingCountLimitDict.Remove( BuildingID.Monument_Medium );
                player.buildingCountLimitDict.Remove( BuildingID.Monument_Small );
            }
            else
            {
                player.buildingCountLimitDict[BuildingID.Monument_Large] = BuildingID.Monument_Large.ToInfo().maxAmount;
                player.buildingCountLimitDict[BuildingID.Monument_Medium] = BuildingID.Monument_Medium.ToInfo().maxAmount;
                player.buildingCountLimitDict[BuildingID.Monument_Small] = BuildingID.Monument_Small.ToInfo().maxAmount;
            }
        }

        Game.instance.isElevatedRailUnrestricted = sandboxGameSettings.unrestrictedElevatedRail == GameSettingUnrestrictedElevatedRail.ON;

        Game.instance.isFreeResourceCreation = sandboxGameSettings.freeResourceCreation == GameSettingFreeResourceCreation.ON;
        
        // Runs only after every setting has been applied.
        CloseSelf();
    }
    #endregion
    
    /// <summary>
    /// Redraws every setting's toggles from the pending values. RefreshMarket also redraws the
    /// space-port controls, which RefreshUnlimitedSpacePorts then sets again.
    /// </summary>
    private void RefreshAll()
    {
        RefreshTechResearch();
        RefreshFogOfWar();
        RefreshMarket();
        RefreshFreeConstruction();
        RefreshFreeLandRoutes();
        RefreshUnlimitedSpacePorts();
        RefreshUnlimitedMonuments();
        RefreshUnrestrictedElevatedRail();
        RefreshFreeResourceCreation();
    }

    #region Tech Research
    /// <summary>
    /// Like every Click handler below: ignored while isSettingToggles is raised, and ignored when
    /// isOn is false. Only the toggle being turned on changes the pending value; the deselect event
    /// of its partner does nothing.
    /// </summary>
    public void ClickTechResearchNone( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeTechResearch( GameSettingTechResearch.NONE );
        }
    }
    
    public void ClickTechResearchAll( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeTechResearch( GameSettingTechResearch.ALL );
        }
    }

    /// <summary>
    /// Stores the pick, then shows the warning only when saving it would research everything that
    /// is still missing.
    /// </summary>
    private void ChangeTechResearch( GameSettingTechResearch gameSettingTechResearch )
    {
        sandboxGameSettings.techResearchSetting = gameSettingTechResearch;

        techResearchRevertWarningGrp.SetActive(  Player.me.HasResearchedAllTech() == false && 
                                                 sandboxGameSettings.techResearchSetting == GameSettingTechResearch.ALL );
    }
    
    private void RefreshTechResearch()
    {
        isSettingToggles = true;
        
        // Once all tech is researched both toggles are locked and greyed, and SaveSettings has no
        // path back to NONE.
        bool hasResearchAllTech = Player.me.HasResearchedAllTech();

        techResearchNoneTgl.interactable = !hasResearchAllTech;
        techResearchAllTgl.interactable = !hasResearchAllTech;
        // Chained assignment gives both labels the same colour.
        techResearchAllLbl.color = techResearchNoneLbl.color = hasResearchAllTech? Color.grey : Color.white;
        
        techResearchNoneTgl.isOn = sandboxGameSettings.techResearchSetting == GameSettingTechResearch.NONE;
        techResearchAllTgl.isOn = sandboxGameSettings.techResearchSetting == GameSettingTechResearch.ALL;
        
        isSettingToggles = false;
    }
    #endregion

    #region Fog Of War
    public void ClickFogOfWarOn( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeFogOfWar( GameSettingFogOfWar.ON );
        }
    }
    
    public void ClickFogOfWarOff( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeFogOfWar( GameSettingFogOfWar.OFF );
        }
    }
    
    private void ChangeFogOfWar( GameSettingFogOfWar newFogOfWarSetting )
    {
        sandboxGameSettings.fogOfWarSetting = newFogOfWarSetting;
        
        // For example, fog live and OFF picked shows the warning; fog live and ON picked hides it.
        fogOfWarRevertWarningGrp.SetActive( Game.instance.environmentVariables.IsFogWar() && sandboxGameSettings.fogOfWarSetting == GameSettingFogOfWar.OFF );
    }

    private void RefreshFogOfWar()
    {
        isSettingToggles = true;
        
        // Toggles are usable only while territory is enabled and fog is on now. If either is
        // false, the pending value stays as ProcessOpen seeded it.
        bool canChange = Game.instance.isTerritoryEnabled && Game.instance.environmentVariables.IsFogWar();

        fogOfWarOnTgl.interactable = canChange;
        fogOfWarOffTgl.interactable = canChange;
        fogOfWarOnLbl.color = fogOfWarOffLbl.color = !canChange ? Color.grey : Color.white;
        
        fogOfWarOnTgl.isOn = sandboxGameSettings.fogOfWarSetting == GameSettingFogOfWar.ON;
        fogOfWarOffTgl.isOn = sandboxGameSettings.fogOfWarSetting == GameSettingFogOfWar.OFF;
        
        isSettingToggles = false;
    }
    #endregion
    
    #region Market
    public void ClickMarketOn( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeMarket( GameSettingMarket.ON );
        }
    }
    
    public void ClickMarketOff( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeMarket( GameSettingMarket.OFF );
        }
    }

    private void ChangeMarket( GameSettingMarket newMarketSetting )
    {
        sandboxGameSettings.marketSetting = newMarketSetting;
        // The market gates the space-port setting, so every market change re-checks whether those
        // toggles can be used.
        RefreshUnlimitedSpacePortsAvailable();
    }
    
    private void RefreshMarket()
    {
        isSettingToggles = true;
        marketOnTgl.isOn = sandboxGameSettings.marketSetting == GameSettingMarket.ON;
        marketOffTgl.isOn = sandboxGameSettings.marketSetting == GameSettingMarket.OFF;
        isSettingToggles = false;
        
        // Runs after isSettingToggles is lowered. With the market off, the isOn = false writes it
        // makes reach the Click handlers with false, which they ignore.
        RefreshUnlimitedSpacePortsAvailable();
    }
    #endregion
    
    #region Free Construction
    public void ClickFreeConstructionOn( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeFreeConstruction( GameSettingFreeConstruction.ON );
        }
    }
    
    public void ClickFreeConstructionOff( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeFreeConstruction( GameSettingFreeConstruction.OFF );
        }
    }
    
    private void ChangeFreeConstruction( GameSettingFreeConstruction newFreeConstructionSetting )
    {
        sandboxGameSettings.freeConstructionSetting = newFreeConstructionSetting;
    }

    private void RefreshFreeConstruction()
    {
        isSettingToggles = true;
        freeConstructionOnTgl.isOn = sandboxGameSettings.freeConstructionSetting == GameSettingFreeConstruction.ON;
        freeConstructionOffTgl.isOn = sandboxGameSettings.freeConstructionSetting == GameSettingFreeConstruction.OFF;
        isSettingToggles = false;
    }
    #endregion
    
    #region Free Land Routes
    public void ClickFreeLandRoutesOn( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeFreeLandRoutes( GameSettingFreeLandRoutes.ON );
        }
    }
    
    public void ClickFreeLandRoutesOff( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeFreeLandRoutes( GameSettingFreeLandRoutes.OFF );
        }
    }

    private void ChangeFreeLandRoutes( GameSettingFreeLandRoutes newFreeLandRoutesSetting )
    {
        sandboxGameSettings.freeLandRoutesSetting = newFreeLandRoutesSetting;
    }
    
    private void RefreshFreeLandRoutes()
    {
        isSettingToggles = true;
        freeLandRoutesOnTgl.isOn = sandboxGameSettings.freeLandRoutesSetting == GameSettingFreeLandRoutes.ON;
        freeLandRoutesOffTgl.isOn = sandboxGameSettings.freeLandRoutesSetting == GameSettingFreeLandRoutes.OFF;
        isSettingToggles = false;
    }
    #endregion
    
    #region Unlimited Space Ports
    public void ClickUnlimitedSpacePortsOn( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeUnlimitedSpacePorts( GameSettingUnlimitedSpacePorts.ON );
        }
    }
    
    public void ClickUnlimitedSpacePortsOff( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeUnlimitedSpacePorts( GameSettingUnlimitedSpacePorts.OFF );
        }
    }

    private void ChangeUnlimitedSpacePorts( GameSettingUnlimitedSpacePorts newUnlimitedSpacePortsSetting )
    {
        sandboxGameSettings.unlimitedSpacePortsSetting = newUnlimitedSpacePortsSetting;
    }
    
    private void RefreshUnlimitedSpacePorts()
    {
        // With the market off, the toggles stay unchecked as RefreshUnlimitedSpacePortsAvailable
        // left them. The pending value is kept, so turning the market back on shows it again.
        if ( sandboxGameSettings.marketSetting == GameSettingMarket.OFF )
        {
            return;
        }
        
        isSettingToggles = true;
        unlimitedSpacePortsOnTgl.isOn = sandboxGameSettings.unlimitedSpacePortsSetting == GameSettingUnlimitedSpacePorts.ON;
        unlimitedSpacePortsOffTgl.isOn = sandboxGameSettings.unlimitedSpacePortsSetting == GameSettingUnlimitedSpacePorts.OFF;
        isSettingToggles = false;
    }
    
    
    /// <summary>
    /// Market OFF gives uninteractable toggles, labels in disabledLabelCol and both toggles
    /// unchecked. Market ON gives white labels, with the checks restored from the pending value.
    /// </summary>
    private void RefreshUnlimitedSpacePortsAvailable()
    {
        bool canChange = sandboxGameSettings.marketSetting == GameSettingMarket.ON;
        unlimitedSpacePortsOnTgl.interactable = unlimitedSpacePortsOffTgl.interactable = canChange;
        unlimitedSpacePortsLbl.color = unlimitedSpacePortsToggleOnLbl.color = unlimitedSpacePortsToggleOffLbl.color = sandboxGameSettings.marketSetting == GameSettingMarket.ON ? Color.white : disabledLabelCol;
        if ( sandboxGameSettings.marketSetting == GameSettingMarket.OFF )
        {
            // Both writes happen outside the isSettingToggles guard; the handlers ignore false, so
            // the pending value survives them.
            unlimitedSpacePortsOnTgl.isOn = false;
            unlimitedSpacePortsOffTgl.isOn = false;
        }
        else
        {
            RefreshUnlimitedSpacePorts();
        }
    }
    #endregion
    
    #region Unlimited Monuments
    public void ClickUnlimitedMonumentsOn( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeUnlimitedMonuments( GameSettingUnlimitedMonuments.ON );
        }
    }
    
    public void ClickUnlimitedMonumentsOff( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeUnlimitedMonuments( GameSettingUnlimitedMonuments.OFF );
        }
    }

    private void ChangeUnlimitedMonuments( GameSettingUnlimitedMonuments newUnlimitedMonumentsSetting )
    {
        sandboxGameSettings.unlimitedMonumentsSetting = newUnlimitedMonumentsSetting;
    }
    
    private void RefreshUnlimitedMonuments()
    {
        isSettingToggles = true;
        unlimitedMonumentsOnTgl.isOn = sandboxGameSettings.unlimitedMonumentsSetting == GameSettingUnlimitedMonuments.ON;
        unlimitedMonumentsOffTgl.isOn = sandboxGameSettings.unlimitedMonumentsSetting == GameSettingUnlimitedMonuments.OFF;
        isSettingToggles = false;
    }
    #endregion
    
    #region Unrestricted Elevated Rail
    public void ClickUnrestrictedElevatedRailOn( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeUnrestrictedElevatedRail( GameSettingUnrestrictedElevatedRail.ON );
        }
    }
    
    public void ClickUnrestrictedElevatedRailOff( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeUnrestrictedElevatedRail( GameSettingUnrestrictedElevatedRail.OFF );
        }
    }

    private void ChangeUnrestrictedElevatedRail( GameSettingUnrestrictedElevatedRail newUnrestrictedElevatedRailSetting )
    {
        sandboxGameSettings.unrestrictedElevatedRail = newUnrestrictedElevatedRailSetting;
    }
    
    private void RefreshUnrestrictedElevatedRail()
    {
        isSettingToggles = true;
        unrestrictedElevatedRailOnTgl.isOn = sandboxGameSettings.unrestrictedElevatedRail == GameSettingUnrestrictedElevatedRail.ON;
        unrestrictedElevatedRailOffTgl.isOn = sandboxGameSettings.unrestrictedElevatedRail == GameSettingUnrestrictedElevatedRail.OFF;
        isSettingToggles = false;
    }
    #endregion
    
    #region Free Resource Creation
    public void ClickFreeResourceCreationOn( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeFreeResourceCreation( GameSettingFreeResourceCreation.ON );
        }
    }
    
    public void ClickFreeResourceCreationOff( bool isOn )
    {
        if( isSettingToggles ) return;
        if ( isOn )
        {
            ChangeFreeResourceCreation( GameSettingFreeResourceCreation.OFF );
        }
    }

    private void ChangeFreeResourceCreation( GameSettingFreeResourceCreation newFreeResourceCreationSetting )
    {
        sandboxGameSettings.freeResourceCreation = newFreeResourceCreationSetting;
    }
    
    private void RefreshFreeResourceCreation()
    {
        isSettingToggles = true;
        freeResourceCreationOnTgl.isOn = sandboxGameSettings.freeResourceCreation == GameSettingFreeResourceCreation.ON;
        freeResourceCreationOffTgl.isOn = sandboxGameSettings.freeResourceCreation == GameSettingFreeResourceCreation.OFF;
        isSettingToggles = false;
    }
    #endregion
    
    /// <summary>
    /// Same as a right-click: closes without saving.
    /// </summary>
    public void ClickClose()
    {
        DoBack();
    }

    /// <summary>
    /// The only route that applies the pending settings.
    /// </summary>
    public void ClickSave()
    {
        SaveSettings();
    }
}
