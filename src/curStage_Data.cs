// curStage_Data: the soldiers' name for DataBank, the stage multiplier they scale damage and health by
global using curStage_Data = DataBank;
