INSERT INTO JMProfiles (ProfileName, ProfileDescription) VALUES ('Default', 'Default')
