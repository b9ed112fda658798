/*
 * Supplies the story text for a chapter id and the two vote choices offered for it. Both methods
 * keep no state, so any instance returns the same result for the same id. Only ids 1 and 2 have
 * content; any other id gives empty story text and a pair of null choices.
 */
using UnityEngine;

public class HistoryUtil
{
    /// <summary>
    /// Each chapter starts with a newline and separates paragraphs with a blank line ("\n\n").
    /// Speaker lines follow the form Name: "..." with escaped quotes. Any id other than 1 or 2
    /// falls through the switch and returns string.Empty.
    /// </summary>
    public string GetHistory(int id)
    {
        string history = string.Empty;
        switch (id)
        {
            case 1:
                // The pieces are string literals joined with +, so the whole chapter is one
                // compile-time constant and costs nothing to build at run time.
                history =   "\n???: \"I lived with my father and my mother on the village Urush. Although far from the human kingdom, it has peaceful, with a living nature around, we grow a little bit of everything, everyone knew each other and practically no hostility. Everyday we worked towards the village grow. \n\n" +
                              "Until one night at dawn, I woke up to a strong light before my eyes, going to the window I see that the village is being attacked. With fear I paralyze for a time. Seeing all that before my eyes, shortly after I heard my mom screams from the floor below, ran to see what is happening. Arriving on the stairs I see my mom dead at the end of it, lying down with a big hole on her belly. Soon my father arrive going up the stairs wielding a sword, grabs me with strength and keep running. Looking back I see a person, with flames on his arm, revealing the origin of my mother's death. He followed us. To run away my father jumped from the second floor of our home aiming for a stack of hay, from the impact of the jump I ended rolling and hitting my head, I woke up after some time in the forest, could see from far away the village on fire. My father hugged me trying to calm me, he said that we would survive. \n\n" +
                              "He decided to go to city of Mimmor, wanted to talk to the king about what happend on our village, but the king for some reason didn't care about the case, we're kicked out from the castle. We spent 32 days walking to the city for nothing. After that started to really go mad. No one can stand carrying so much pain, imagine losing your wife, your home, your friends, you village and be ignored. \n\n" +
                              "Not to metion the hunger we had for days. For him to solve this problem he decided to steal, there has no other way. He found a man on the street at night, said to me to stay at the alley hidden waiting. Then he approached the man, said a few words and attacked him, the man wore used a bright robe, something I never saw before, one simple and old staff, book on his waist and a stone neckleck, my father had the bad luck of attacking the mage, a powerful mage by the way, in the blick of a eye I saw a light coming out of his hand and push my father far away. My father stoon on the ground, didn't move or breath. I realized that I had lost him. He left his son on earth and went to follow my mother to somewhere in this world, the mage then approached the body and carried him to the cemetery, I was not sure but I followed him. \n\n" +
                              "The mage was going to bury him. I watched from far away, crying and feeling the pain that life had given me. When the mage finished, he stood looking at the grave, his expression has of regret. Something stronger called me, pulling me to the grave. Step by step, I slowly approached. Ignoring the mage presence, hugged the grave and cried like I never cried before. I rather die than the pain that consumed me. I then looked at the mage and I saw him with a look of sadness...\"\n\n" +
                              "One day had passed since this event, the king puts a bounty with the castle royal seal on the tavern board, on the bounty it was written:\n" +
                              "\"A very  dangerous prisoner escaped from the depths of our prison, he is a druid known was Nazgrel Wulf, anyone that brings his head will receive a great reward from the king.\"\n\n";
                break;
            case 2:
                // The chapter alternates narration with dialogue lines; most blocks end with a
                // blank line so the text reads as separate paragraphs when shown.
                history = "\n???: \"10 years has passed since the attack on my village. Nowadays, I am 20 and I work with my master Terges, the mage that killed my father. During these days he trained me to become a mage, I guess he plans to make me his successor in the position he occupies in the castle. Although I am grateful I keep asking myself if was really necessary kill my father.\"\n\n"
                            + "Terges: \"Adamanthas, come here...\"\n\n"
                            + "Adamanthas: \"Yes master.\"\n\n"
                            + "Terges: \"Go get ready, we are going to leave for the opening of the Bhalanar Coliseum...\"\n\n"
                            + "Terges and Adamanthas left for the opening of the Bhalanar Coliseum that was built in order to entertain the public. In the Coliseum would fight prisioners sentenced to death and heroes. For the opening of the event a hero called Hector Bhalanar was choosen by the king. Hector is known as be the only warrior that uses two shields in combat, he has served the king in several battles, that's why the Coliseum carries his name. A few seconds has passed and Hector enters the arena, At that moment, Adamanthas had a flashback of the day that his village was attacked, he remembered when he woke up and looked through the window at the moment of the attack and looked through the flames a shadow with a strange format which he just understood by comparing it with Hector.\n" +
                            "At the end of this day, impatient, Adamanthas used your influence to speak in secret with Hector, He had many doubts and hoped Hector could answer few. Adamanthas got down to business explaining be one of survivors of the attack to Urush village, then he asked if Hector knew something about that attack. Hector was a few seconds in silence to start answering.\n\n" +
                            "Hector: \"I believe that leaving this in the past is the best for you and me, but however I can say that the responsible for the attack on Urush village is in the Silent Forest. Maybe there you will find more answers. This is all I can say.\"\n\n" +
                            "With this unique information, Adamanthas went away convinced that Nazgrel is hiding there, in the Silent Forest.\n\n";
                break;
        }

        return history;
    }

    /// <summary>
    /// Always returns a two-element array in which index 0 holds the option labelled "1:" and index
    /// 1 the option labelled "2:". For an unknown id both entries stay null rather than empty, so
    /// callers must handle null text.
    /// </summary>
    public string[] GetOptionsVote(int id)
    {
        string[] options = new string[2];
        switch (id)
        {
            case 1:
                options[0] = "1: The mage also kills the boy.";
                options[1] = "2: The mage adopts the boy as his apprentice.";
                break;
            case 2:
                options[0] = "1: Adamanthas goes to the Silent Forest investigate in secret.";
                options[1] = "2: Adamanthas tells to his master Terges and invite him to investigate together.";
                break;
        }
        return options;
    }
}
