// Stand-in for the Milenor SDK's missing managed part: LocalNotification, which the game only
// names (the NotificationCreated signal carries one).
public class LocalNotification
{
}
