// level_basic_data: the soldiers' name for DataBank, the stage multiplier they scale damage and health by
global using level_basic_data = DataBank;
