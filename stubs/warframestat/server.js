// A local replacement for the warframestat API (api.warframestat.us), which no machine here reaches: serves GET /weapons
// on 127.0.0.1 (port from PORT, 8080 by default) as the JSON array of the Primary, Secondary and Melee items of
// @wfcd/items, the community data set that the real API serves.
const http = require('http');
const Items = require('@wfcd/items');

const weapons = JSON.stringify(new Items({ category: ['Primary', 'Secondary', 'Melee'] }));
const port = process.env.PORT || 8080;

http.createServer((request, response) => {
  if (request.method === 'GET' && new URL(request.url, 'http://127.0.0.1').pathname === '/weapons') {
    response.writeHead(200, { 'Content-Type': 'application/json' });
    response.end(weapons);
  } else {
    response.writeHead(404);
    response.end();
  }
}).listen(port, '127.0.0.1', () => console.log(`GET http://127.0.0.1:${port}/weapons`));
